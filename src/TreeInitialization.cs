/*
 * Spawns a pooled tree each time this trigger meets a collider tagged Respawn. It picks one of
 * four pool types at random and places the tree at a fixed x and z, level with the spawn point.
 */
using UnityEngine;

public class TreeInitialization : MonoBehaviour {

    public GameObject spawnPoint;

	// Use this for initialization
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {

    
        
	}

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Respawn")
        {
            GameObject tree = null;

           

            // Integer Range excludes the maximum, giving 0 to 3. Type 3 appears only once the
            // score is above 20 and type 4 only from 50; before that, 2 falls back to type 1 and 3
            // to type 2.
            int  randomNo= Random.Range(0, 4);

                    if (randomNo == 0)
                    {
                        tree = ObjectPoolerScript.current.GetPooledObjectType1();
                    }

                    if (randomNo == 1)
                    {
                        tree = ObjectPoolerScript.current.GetPooledObjectType2();
                    }

                    if (randomNo == 2)
                    {
                        if (ScoreManager.Score > 20)
                        {
                            tree = ObjectPoolerScript.current.GetPooledObjectType3();
                        }
                        else
                        {
                            tree = ObjectPoolerScript.current.GetPooledObjectType1();

                        }
                    }

                    if (randomNo == 3)
                    {
                        if (ScoreManager.Score >= 50)
                        {
                            tree = ObjectPoolerScript.current.GetPooledObjectType4();
                        }
                        else
                        {
                            tree = ObjectPoolerScript.current.GetPooledObjectType2();
                        }
                    }

        
        // Only height and rotation come from spawnPoint; x and z are fixed, so every tree lands in
        // the same column.
        tree.transform.position = new Vector3(-6.03f, (spawnPoint.transform.position.y), 11.7f);
        tree.transform.rotation = spawnPoint.transform.rotation;

        tree.SetActive(true);

        
        
        }
    }
}
