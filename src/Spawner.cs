/*
 * Places the level's skeletons, dead skeletons, chests, artifact, newspaper and exit switch, then
 * times recurring enemy appearances, with all tuning chosen from the "Level" value in PlayerPrefs.
 * Awake sets per-level respawn intervals. The first LateUpdate gathers tagged markers, draws
 * random subsets of skeleton and chest markers, reveals one newspaper, places the exit switch and
 * calls SpawnSkeleton, SpawnDeadSkeleton and SpawnChest once. Every LateUpdate then adds frame
 * time to per-enemy timers while that enemy is absent and calls the matching Spawn method once a
 * timer reaches its interval. Girl, Mary, ghost, mist, shadow corpse and ghost lady are referenced
 * objects that are moved and activated rather than copied, and GameObject.Find, which returns only
 * active objects, tests whether each is present.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spawner : MonoBehaviour {

    /// <summary>
    /// Requested number of skeletons; the first LateUpdate clamps it to the number of
    /// "SkeletonSpawn" markers found, so 6 requested with 4 markers becomes 4.
    /// </summary>
    public int totalSkeletons;
    public int skeletonIndex = 0;

    /// <summary>
    /// Cap on babies for the level; baby timing and spawning stop once babyIndex reaches it. Levels
    /// 6, 7 and 9 overwrite it in Awake.
    /// </summary>
    public int totalBaby;
    public int babyIndex = 0;

    /// <summary>
    /// Requested chest count, clamped the same way as totalSkeletons to the "ChestSpawn" markers
    /// found.
    /// </summary>
    public int totalChests;

    /// <summary>
    /// Every dead skeleton instance created by SpawnDeadSkeleton, in creation order.
    /// </summary>
    public List<GameObject> deadSkeletonsList;

    /// <summary>
    /// Working pool of skeleton markers; each chosen marker is removed from it so none is picked
    /// twice.
    /// </summary>
    public List<GameObject> skeletonSpawnPointsTempList;
    /// <summary>
    /// The random subset of markers that SpawnSkeleton fills, one skeleton per entry.
    /// </summary>
    public List<GameObject> skeletonSpawnPoints;

    /// <summary>
    /// Same pool-and-subset pair as the skeleton lists, used for chests.
    /// </summary>
    public List<GameObject> chestSpawnPointsTempList;
    public List<GameObject> chestSpawnPoints;

    /// <summary>
    /// Filled by tag lookup in the first LateUpdate; SpawnGhost also draws from this array.
    /// </summary>
    public GameObject[] girlSpawnPoints;
    public GameObject[] marySpawnPoints;
    /// <summary>
    /// Also the pool of positions for the skulls spawned on level 9.
    /// </summary>
    public GameObject[] deadSkeletonSpawnPoints;
    public GameObject[] mistSpawnPoints;
    public GameObject[] babySpawnPoints;
    public GameObject[] shadowCorpseSpawnPoints;
    public GameObject[] ghostLadySpawnPoints;

    /// <summary>
    /// Raw tag lookup results, copied into the working lists before the random draw.
    /// </summary>
    protected GameObject[] skeletonSpawnPointsTempArray;
    protected GameObject[] chestSpawnPointsTempArray;

    public GameObject[] doorList;
    protected int doorNumber;
    
    protected int randomDoor;
    /// <summary>
    /// Scratch index written by each timed Spawn method; the draw loops in LateUpdate declare their
    /// own local of the same name instead.
    /// </summary>
    protected int randomSpawn;
    protected int randomChest;

    /// <summary>
    /// Marker chosen by SpawnMary's distance search.
    /// </summary>
    protected GameObject marySpawnNearest;

    public GameObject girl;
    public GameObject mary;
    public GameObject skeleton;
    public GameObject deadSkeleton;
    public GameObject deadSkeletonPrefab;
    public GameObject chest;
    public GameObject ghost;
    public GameObject mist;
    public GameObject baby;
    public GameObject babyPrefab;
    public GameObject shadowCorpse;
    public GameObject ghostLady;
    /// <summary>
    /// Index 0 is the regular skull, index 1 the rarer gold skull.
    /// </summary>
    public GameObject[] skullHellmodePrefab;

    /// <summary>
    /// Seconds of accumulated time before each enemy reappears; set per level in Awake, otherwise
    /// left at the serialized values.
    /// </summary>
    public float girlRespawnTime;
    public float maryRespawnTime;
    public float ghostRespawnTime;
    public float mistRespawnTime;
    public float babyRespawnTime;
    public float shadowCorpseRespawnTime;
    public float ghostLadyRespawnTime;

    /// <summary>
    /// Seconds accumulated toward each interval; a Spawn method sets its timer back to zero only
    /// when it places the enemy.
    /// </summary>
    public float girlSpawnTimer;
    public float marySpawnTimer;
    public float ghostSpawnTimer;
    public float mistSpawnTimer;
    public float babySpawnTimer;
    public float shadowCorpseSpawnTimer;
    public float ghostLadySpawnTimer;

    /// <summary>
    /// Level 9 skull timer; its interval is a fixed 10 seconds in LateUpdate rather than a field.
    /// </summary>
    public float skullSpawnTimer = 0.0f;

    /// <summary>
    /// Gates the one-time setup at the top of LateUpdate.
    /// </summary>
    public bool spawnedAll = false;
    
    /// <summary>
    /// Artifact prefabs indexed by level group: 0 for levels 1 to 3, 1 for 4 and 5, 2 for 6, 3 for
    /// 7; other levels place none.
    /// </summary>
    public GameObject[] artifactList;
    /// <summary>
    /// Every "ItemSpawn" marker found when SpawnChest runs; randomArtifactSpawn is the one that
    /// receives the artifact.
    /// </summary>
    public GameObject[] spawnList;
    public GameObject randomArtifactSpawn; 

    public GameObject[] newspaperSpawnList;
    protected int randomNewspaper;
    /// <summary>
    /// The one newspaper left visible; stays unset when none is revealed.
    /// </summary>
    public GameObject selectedRandomNewspaper;

    public GameObject ExitSwitchPrefab;
    public GameObject[] exitSwitchList;
    protected int randomExitSwitch;
    /// <summary>
    /// The "ExitSwitch" marker that becomes the parent of the instantiated switch.
    /// </summary>
    public GameObject selectedExitSwitch;

    /// <summary>
    /// Reads the level and overwrites the respawn intervals; a level with no branch here keeps the
    /// serialized values. Awake runs before the first LateUpdate, so the intervals are in place
    /// before any timer is compared.
    /// </summary>
    void Awake(){

        if(PlayerPrefs.GetInt("Level") == 1 ){
            girlRespawnTime = 100;
            maryRespawnTime = 500;
            ghostRespawnTime = 400;
            mistRespawnTime = 300;
            babyRespawnTime = 100;
            shadowCorpseRespawnTime = 100;
            ghostLadyRespawnTime = 100;
        }

        if(PlayerPrefs.GetInt("Level") == 2 ){
            girlRespawnTime = 100;
            maryRespawnTime = 200;
            ghostRespawnTime = 400;
            mistRespawnTime = 300;
            babyRespawnTime = 100;
            shadowCorpseRespawnTime = 100;
            ghostLadyRespawnTime = 100;
        }

        if(PlayerPrefs.GetInt("Level") == 3 ){
            girlRespawnTime = 100;
            maryRespawnTime = 180;
            ghostRespawnTime = 400;
            mistRespawnTime = 300;
            babyRespawnTime = 100;
            shadowCorpseRespawnTime = 100;
            ghostLadyRespawnTime = 100;
        }

        if(PlayerPrefs.GetInt("Level") == 4 ){
            girlRespawnTime = 100;
            maryRespawnTime = 180;
            ghostRespawnTime = 400;
            mistRespawnTime = 300;
            babyRespawnTime = 100;
            shadowCorpseRespawnTime = 100;
            ghostLadyRespawnTime = 100;
        }

        if(PlayerPrefs.GetInt("Level") == 5 ){
            girlRespawnTime = 100;
            maryRespawnTime = 150;
            ghostRespawnTime = 400;
            mistRespawnTime = 300;
            babyRespawnTime = 100;
            shadowCorpseRespawnTime = 100;
            ghostLadyRespawnTime = 100;
        }

		// From level 6 on, babies get a cap and shadow corpses return faster: level 6 allows 3
		// babies and a shadow corpse after 30 seconds of timer time.
		if(PlayerPrefs.GetInt("Level") == 6 ){
            girlRespawnTime = 100;
            maryRespawnTime = 120;
            ghostRespawnTime = 400;
            mistRespawnTime = 180;
            babyRespawnTime = 100;
            shadowCorpseRespawnTime = 30;
            ghostLadyRespawnTime = 100;
			totalBaby = 3;
		}
		
		if(PlayerPrefs.GetInt("Level") == 7 ){
            girlRespawnTime = 100;
            maryRespawnTime = 120;
            ghostRespawnTime = 300;
            mistRespawnTime = 120;
            babyRespawnTime = 60;
            shadowCorpseRespawnTime = 30;
            ghostLadyRespawnTime = 100;
			totalBaby = 5;
		}
		
		// Of these values only the girl interval is reached on level 9, since the Mary, ghost,
		// mist, baby and shadow corpse checks in LateUpdate leave level 9 out and the ghost lady
		// is limited to levels 3 to 5; skulls appear instead.
		if(PlayerPrefs.GetInt("Level") == 9 ){
            girlRespawnTime = 100;
            maryRespawnTime = 60;
            ghostRespawnTime = 120;
            mistRespawnTime = 60;
            babyRespawnTime = 30;
            shadowCorpseRespawnTime = 30;
            ghostLadyRespawnTime = 60;
            totalBaby = 100;
		}

    }
	
    /// <summary>
    /// Runs after all Update calls each frame. The first call performs the level setup; every call
    /// then advances timers and triggers spawns.
    /// </summary>
    void LateUpdate(){

        if(!spawnedAll){

            // Tag lookups return only active objects, so markers must be active when the first
            // LateUpdate runs.
            girlSpawnPoints = GameObject.FindGameObjectsWithTag("GirlSpawn");
            marySpawnPoints = GameObject.FindGameObjectsWithTag("MarySpawn");
            skeletonSpawnPointsTempArray = GameObject.FindGameObjectsWithTag("SkeletonSpawn");
            deadSkeletonSpawnPoints = GameObject.FindGameObjectsWithTag("DeadSkeletonSpawn");
            // Mist, baby, shadow corpse and ghost lady all share the girl's "GirlSpawn" markers.
            mistSpawnPoints = GameObject.FindGameObjectsWithTag("GirlSpawn");
            babySpawnPoints = GameObject.FindGameObjectsWithTag("GirlSpawn");
            shadowCorpseSpawnPoints = GameObject.FindGameObjectsWithTag("GirlSpawn");
            ghostLadySpawnPoints = GameObject.FindGameObjectsWithTag("GirlSpawn");
            chestSpawnPointsTempArray = GameObject.FindGameObjectsWithTag("ChestSpawn");

            // These are existing newspaper objects rather than markers; all are hidden below and
            // at most one is revealed.
            newspaperSpawnList = GameObject.FindGameObjectsWithTag("Newspaper");

            exitSwitchList = GameObject.FindGameObjectsWithTag("ExitSwitch");

            foreach(GameObject skeletonSpawnPointTemp in skeletonSpawnPointsTempArray) {

                skeletonSpawnPointsTempList.Add(skeletonSpawnPointTemp);

            }

            // Clamp so the draw loop never asks for more markers than the pool holds.
            if(skeletonSpawnPointsTempList.Count < totalSkeletons){

                totalSkeletons = skeletonSpawnPointsTempList.Count;

            }

            // Draw without replacement: each pass picks a random index in the shrinking pool,
            // moves that marker to the chosen list and removes it. With 5 markers and 3 requested,
            // the indices come from ranges of 5, 4 and 3.
            for(int skeletonTotal = 0; skeletonTotal < totalSkeletons; skeletonTotal++){

                int randomSpawn = Random.Range(0, skeletonSpawnPointsTempList.Count);

                skeletonSpawnPoints.Add(skeletonSpawnPointsTempList[randomSpawn]);

                skeletonSpawnPointsTempList.RemoveAt(randomSpawn);

            }


            foreach(GameObject chestSpawnPointTemp in chestSpawnPointsTempArray) {

                chestSpawnPointsTempList.Add(chestSpawnPointTemp);

            }

            if(chestSpawnPointsTempList.Count < totalChests){

                totalChests = chestSpawnPointsTempList.Count;

            }

            // Same draw without replacement for chests.
            for(int chestTotal = 0; chestTotal < totalChests; chestTotal++){

                int randomSpawn = Random.Range(0, chestSpawnPointsTempList.Count);

                chestSpawnPoints.Add(chestSpawnPointsTempList[randomSpawn]);

                chestSpawnPointsTempList.RemoveAt(randomSpawn);

            }


            if(newspaperSpawnList.Length > 0){

                // Hiding every newspaper first means none stays visible on levels 9 and 100 and
                // exactly one is visible elsewhere.
                foreach(GameObject newspaper in newspaperSpawnList){

                    newspaper.GetComponent<Renderer>().enabled = false;
                    newspaper.GetComponent<Collider>().enabled = false;

                }

                if(PlayerPrefs.GetInt("Level") != 100 && PlayerPrefs.GetInt("Level") != 9){

                    randomNewspaper = Random.Range(0,newspaperSpawnList.Length);

                    // Keeps the x and y angles and sets a random z roll between 350 and 370
                    // degrees, within 10 degrees either side of level.
                    newspaperSpawnList[randomNewspaper].transform.localEulerAngles = new Vector3(newspaperSpawnList[randomNewspaper].transform.localEulerAngles.x, newspaperSpawnList[randomNewspaper].transform.localEulerAngles.y, Random.Range(350f,370f));
                    newspaperSpawnList[randomNewspaper].GetComponent<Renderer>().enabled = true;
                    newspaperSpawnList[randomNewspaper].GetComponent<Collider>().enabled = true;
                    selectedRandomNewspaper = newspaperSpawnList[randomNewspaper].gameObject;

                }

            }else{

                Debug.Log("NO NEWSPAPER SPAWNS");

            }

            // Level 9 gets neither an exit switch nor the bar blocker opening.
            if(exitSwitchList.Length > 0 && PlayerPrefs.GetInt("Level") != 9){

                randomExitSwitch = Random.Range(0,exitSwitchList.Length);
                selectedExitSwitch = exitSwitchList[randomExitSwitch].gameObject;

                // Rotation and position are set while the instance has no parent; assigning
                // transform.parent afterwards keeps the world pose, so the switch stays aligned
                // with its marker.
                GameObject exitSwitchIns = GameObject.Instantiate(ExitSwitchPrefab) as GameObject;
                exitSwitchIns.transform.localEulerAngles = exitSwitchList[randomExitSwitch].transform.eulerAngles;
                exitSwitchIns.transform.position = exitSwitchList[randomExitSwitch].transform.position;
                exitSwitchIns.name = "ExitSwitch";
                exitSwitchIns.transform.parent = exitSwitchList[randomExitSwitch].transform;

            }else if(PlayerPrefs.GetInt("Level") != 9){ 
                
                // With no switch markers on the level, the exit bar blocker is opened straight
                // away.
                Debug.Log("NO EXIT SWITCH"); 
                GameObject.Find("Exit Bar Blocker").transform.GetComponent<ExitBarBlocker>().Open();

            }

            // Called after the marker draws above because these methods read skeletonSpawnPoints,
            // deadSkeletonSpawnPoints and chestSpawnPoints.
            SpawnSkeleton();
            SpawnDeadSkeleton();
            SpawnChest();

            // Set last so the setup never repeats.
            spawnedAll = true;

        }

        // Timers grow by frame time in seconds; each grows only while its enemy is not found
        // active.
        if(GameObject.Find("Girl") == null){

            girlSpawnTimer += 1 * Time.deltaTime;

        }

        // Mary and the ghost share one pause condition: both timers stop while either is present
        // or the player's Interactions reports deadSkeletonAwake.
        if(GameObject.Find("Mary") == null && GameObject.Find("Ghost") == null && Camera.main.transform.parent.GetComponent<Interactions>().deadSkeletonAwake == false){

            marySpawnTimer += 1 * Time.deltaTime;
            ghostSpawnTimer += 1 * Time.deltaTime;

        }

        if(GameObject.Find("Mist") == null){

            mistSpawnTimer += 1 * Time.deltaTime;

        }

        // The baby timer runs until the cap is reached, however many babies are currently in the
        // scene.
        if(babyIndex < totalBaby){

            babySpawnTimer += 1 * Time.deltaTime;

        }

        // Shadow corpse and ghost lady time only accrues while the camera's Candle has candleLight
        // false.
        if(GameObject.Find("ShadowCorpse") == null && Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight == false){

            shadowCorpseSpawnTimer += 1 * Time.deltaTime;

        }

        if(GameObject.Find("GhostLady") == null  && Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight == false){

            ghostLadySpawnTimer += 1 * Time.deltaTime;

        }

        // The gold skull is named "SkullGoldHellmode", so this lookup does not see it and the
        // timer keeps running while a gold skull exists.
        if(GameObject.Find("SkullHellmode") == null && Camera.main.transform.GetComponentInParent<Health>().dead == false && PlayerPrefs.GetInt("Level") == 9){

            skullSpawnTimer += 1 * Time.deltaTime;

        }

        // Each check below requires Health.dead to be false. A timer past its interval is not
        // reset until its spawn happens, so a blocked spawn fires on the first frame its
        // conditions clear: at level 6 Mary needs 120 seconds, and if candleLight is true then,
        // the timer keeps growing and she appears once it turns false.
        if(girlSpawnTimer >= girlRespawnTime && Camera.main.transform.GetComponentInParent<Health>().dead == false && PlayerPrefs.GetInt("Level") >= 1 && PlayerPrefs.GetInt("Level") != 100){

            SpawnGirl();

        }

        // Mary and the ghost exclude each other, and neither appears during a RandomScare or while
        // candleLight is true. Mary runs from level 1, the ghost from level 4.
        if(marySpawnTimer >= maryRespawnTime && Camera.main.transform.GetComponentInParent<Health>().dead == false && GameObject.Find("Ghost") == null && RandomScare.randomScareInProgress == false && Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight == false && PlayerPrefs.GetInt("Level") >= 1 && PlayerPrefs.GetInt("Level") != 100 && PlayerPrefs.GetInt("Level") != 9){

            SpawnMary();

        }

        if(ghostSpawnTimer >= ghostRespawnTime && Camera.main.transform.GetComponentInParent<Health>().dead == false && GameObject.Find("Mary") == null && RandomScare.randomScareInProgress == false && Camera.main.transform.FindChild("Candle").GetComponent<Candle>().candleLight == false && PlayerPrefs.GetInt("Level") >= 4 && PlayerPrefs.GetInt("Level") != 100 && PlayerPrefs.GetInt("Level") != 9){

            SpawnGhost();

        }

        // Mist, baby and shadow corpse start at level 6 and never run on levels 9 or 100.
        if(mistSpawnTimer >= mistRespawnTime && Camera.main.transform.GetComponentInParent<Health>().dead == false && PlayerPrefs.GetInt("Level") >= 6 && PlayerPrefs.GetInt("Level") != 100 && PlayerPrefs.GetInt("Level") != 9){

            SpawnMist();

        }

        if(babySpawnTimer >= babyRespawnTime && Camera.main.transform.GetComponentInParent<Health>().dead == false && babyIndex < totalBaby && PlayerPrefs.GetInt("Level") >= 6 && PlayerPrefs.GetInt("Level") != 100 && PlayerPrefs.GetInt("Level") != 9){

            SpawnBaby();

        }

        if(shadowCorpseSpawnTimer >= shadowCorpseRespawnTime && Camera.main.transform.GetComponentInParent<Health>().dead == false && PlayerPrefs.GetInt("Level") >= 6 && PlayerPrefs.GetInt("Level") != 100 && PlayerPrefs.GetInt("Level") != 9){

            SpawnShadowCorpse();

        }

        // The ghost lady appears only on levels 3, 4 and 5.
        if(ghostLadySpawnTimer >= ghostLadyRespawnTime && Camera.main.transform.GetComponentInParent<Health>().dead == false){

            if(PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5){

                if(PlayerPrefs.GetInt("Level") != 100){

                    SpawnGhostLady();

                }

            }

        }

        // On level 9 a skull appears after each 10 seconds in which no regular skull is present.
        if(skullSpawnTimer >= 10 && Camera.main.transform.GetComponentInParent<Health>().dead == false && PlayerPrefs.GetInt("Level") == 9){

            SpawnSkullHellmode();

        }
		
    }

    /// <summary>
    /// Moves the girl object to a random "GirlSpawn" marker at height 0 and activates it; does
    /// nothing while she is active or when no markers exist.
    /// </summary>
    public void SpawnGirl(){

        if(GameObject.Find("Girl") == null && girlSpawnPoints.Length > 0){

            girlSpawnTimer = 0.0f;

            randomSpawn = Random.Range(0, girlSpawnPoints.Length);

            girl.transform.position = new Vector3(girlSpawnPoints[randomSpawn].transform.position.x, 0, girlSpawnPoints[randomSpawn].transform.position.z);
            girl.SetActive(true);

        }

    }

    /// <summary>
    /// Places Mary at the chosen marker with height flattened to 0; distances are measured to the
    /// camera's parent.
    /// </summary>
    public void SpawnMary(){

        if(GameObject.Find("Mary") == null && marySpawnPoints.Length > 0){

            marySpawnTimer = 0.0f;

            // Looks for the closest point that is still more than 15 units from the player. The
            // search starts from point 0, which any point past 15 units replaces while point 0 is
            // within 15; it is kept only when no point lies further out.
            marySpawnNearest = marySpawnPoints[0].gameObject;

            // Example with markers at distances 10, 30 and 20: the search starts at the 10-unit
            // marker, the 30-unit one replaces it because the current pick is within 15, and the
            // 20-unit one then replaces that as closer and still past 15, so Mary lands 20 units
            // away.
            foreach(GameObject marySpawnTemp in marySpawnPoints){

                if((Vector3.Distance(marySpawnTemp.transform.position, Camera.main.transform.parent.transform.position) < Vector3.Distance(marySpawnNearest.transform.position, Camera.main.transform.parent.transform.position) || Vector3.Distance(marySpawnNearest.transform.position, Camera.main.transform.parent.transform.position) <= 15) && Vector3.Distance(marySpawnTemp.transform.position, Camera.main.transform.parent.transform.position) > 15){

                    marySpawnNearest = marySpawnTemp;

                }

            }

            mary.transform.position = new Vector3(marySpawnNearest.transform.position.x, 0, marySpawnNearest.transform.position.z);
            mary.SetActive(true);

        }

    }

    /// <summary>
    /// Creates one skeleton per chosen marker, turned to the marker's yaw plus 90 degrees at height
    /// 0, named "Skeleton" and parented to the spawner. Level 100 gets none, and nothing happens
    /// while a "Skeleton" is active.
    /// </summary>
    public void SpawnSkeleton(){

        if(GameObject.Find("Skeleton") == null && skeletonSpawnPoints.Count > 0 && PlayerPrefs.GetInt("Level") != 100){

            for(int i = 0; i < skeletonSpawnPoints.Count; i++){

                GameObject skeletonInstantiate = GameObject.Instantiate(skeleton) as GameObject;
                skeletonInstantiate.transform.eulerAngles = new Vector3(0, skeletonSpawnPoints[i].transform.eulerAngles.y + 90, 0);
                skeletonInstantiate.transform.position = new Vector3(skeletonSpawnPoints[i].transform.position.x, 0, skeletonSpawnPoints[i].transform.position.z);
                skeletonInstantiate.SetActive(true);
                skeletonInstantiate.name = "Skeleton";
                skeletonInstantiate.transform.parent = this.transform;

            }

        }

    }

    /// <summary>
    /// Creates a dead skeleton at every "DeadSkeletonSpawn" marker, not a random subset, each with
    /// a random yaw, and records each in deadSkeletonsList.
    /// </summary>
    public void SpawnDeadSkeleton(){

        if(GameObject.Find("Dead Skeleton") == null && deadSkeletonSpawnPoints.Length > 0){

            for(int i = 0; i < deadSkeletonSpawnPoints.Length; i++){

                GameObject deadSkeletonInstantiate = GameObject.Instantiate(deadSkeleton) as GameObject;
                deadSkeletonInstantiate.transform.eulerAngles = new Vector3(0, Random.Range(0f,360f), 0);
                deadSkeletonInstantiate.transform.position = new Vector3(deadSkeletonSpawnPoints[i].transform.position.x, 0, deadSkeletonSpawnPoints[i].transform.position.z);
                deadSkeletonInstantiate.SetActive(true);
                // On levels 1 to 3 and 100 dead skeletons stay passive, with listening off and
                // AIPath disabled; later levels give each a 50 percent chance of listening.
                if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 100){

                    deadSkeletonInstantiate.GetComponent<DeadSkeletonAI>().listening = false;
                    deadSkeletonInstantiate.GetComponent<AIPath>().enabled = false;

                }else{

                    deadSkeletonInstantiate.GetComponent<DeadSkeletonAI>().listening = Random.value > 0.5f;

                }
                // Every dead skeleton starts with this collider disabled.
                deadSkeletonInstantiate.GetComponent<CharacterController>().GetComponent<Collider>().enabled = false;
                deadSkeletonInstantiate.name = "Dead Skeleton";
                deadSkeletonInstantiate.transform.parent = this.transform;

                deadSkeletonsList.Add(deadSkeletonInstantiate);

            }

        }

    }

    /// <summary>
    /// Places a chest at every chosen marker, 10 units below it and turned 180 degrees from it,
    /// then puts the level's artifact at a random item marker. Skipped on level 9 or while a
    /// "Chest" is active.
    /// </summary>
    public void SpawnChest(){

        if(GameObject.Find("Chest") == null && chestSpawnPoints.Count > 0 && PlayerPrefs.GetInt("Level") != 9){

            // One random chest becomes the mimic, except on level 100 where every chest takes the
            // plain branch.
            randomChest = Random.Range(0, chestSpawnPoints.Count);

            for(int i = 0; i < chestSpawnPoints.Count; i++){

                if(i == randomChest && PlayerPrefs.GetInt("Level") != 100){

                    GameObject chestInstantiate = GameObject.Instantiate(chest) as GameObject;
                    chestInstantiate.transform.eulerAngles = new Vector3(0, chestSpawnPoints[i].transform.eulerAngles.y - 180, 0);
                    chestInstantiate.transform.position = new Vector3(chestSpawnPoints[i].transform.position.x, chestSpawnPoints[i].transform.position.y - 10, chestSpawnPoints[i].transform.position.z);
                    chestInstantiate.transform.GetComponent<Chest>().mimic = true;
                    // mimicOption is one of 0 to 4; option 0 hides the chest's "Spawn Item" child
                    // and option 2 sets lockCounter to 8 and starts the knocking sounds and shake
                    // animation.
                    chestInstantiate.transform.GetComponent<Chest>().mimicOption = Random.Range(0,5);
                    chestInstantiate.SetActive(true);
                    chestInstantiate.name = "Chest";
                    chestInstantiate.transform.parent = this.transform;

                    // Iterating a Transform visits only its direct children.
                    foreach(Transform spawn in chestInstantiate.transform){

                        if(spawn.name == "Spawn Item" && chestInstantiate.transform.GetComponent<Chest>().mimicOption == 0){

                            spawn.gameObject.SetActive(false);

                        }

                    }

                    if(chestInstantiate.transform.GetComponent<Chest>().mimicOption == 2){

                        chestInstantiate.GetComponent<Chest>().lockCounter = 8;
                        chestInstantiate.transform.FindChild("Knocking").GetComponent<AudioSource>().Play();
                        chestInstantiate.transform.FindChild("Knocking").FindChild("Echo").GetComponent<AudioSource>().Play();
                        chestInstantiate.transform.GetComponent<Animation>().Play("chest-shake");

                    }

                }else{

                    GameObject chestInstantiate = GameObject.Instantiate(chest) as GameObject;
                    chestInstantiate.transform.eulerAngles = new Vector3(0, chestSpawnPoints[i].transform.eulerAngles.y - 180, 0);
                    chestInstantiate.transform.position = new Vector3(chestSpawnPoints[i].transform.position.x, chestSpawnPoints[i].transform.position.y - 10, chestSpawnPoints[i].transform.position.z);
                    chestInstantiate.SetActive(true);
                    chestInstantiate.name = "Chest";
                    chestInstantiate.transform.parent = this.transform;

                }

            }

            // Gathered after the chests exist, so any tagged markers inside the new chests are
            // included; only active objects are returned.
            spawnList = GameObject.FindGameObjectsWithTag("ItemSpawn");
            randomArtifactSpawn = spawnList[Random.Range(0, spawnList.Length)];

            if(PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3){

                GameObject artifactChestInstantiate = (GameObject)Instantiate(artifactList[0], randomArtifactSpawn.transform.position, randomArtifactSpawn.transform.rotation);
                artifactChestInstantiate.transform.parent = randomArtifactSpawn.transform;
                artifactChestInstantiate.name = "Artifact Item";

                // A marker whose parent is named "Chest" flags that Chest as holding the artifact;
                // one whose grandparent is named "Cabinet" flags the Draw component above it. The
                // same pattern repeats for each level group below.
                if(artifactChestInstantiate.transform.parent.parent.name == "Chest"){

                    artifactChestInstantiate.transform.parent.GetComponentInParent<Chest>().artifactChest = true;

                }
                
                if(artifactChestInstantiate.transform.parent.parent.parent.name == "Cabinet"){

                    artifactChestInstantiate.transform.parent.GetComponentInParent<Draw>().artifactChest = true;

                }
            }

            if(PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5){

                GameObject artifactChestInstantiate = (GameObject)Instantiate(artifactList[1], randomArtifactSpawn.transform.position, randomArtifactSpawn.transform.rotation);
                artifactChestInstantiate.transform.parent = randomArtifactSpawn.transform;
                artifactChestInstantiate.name = "Artifact Item";

                if(artifactChestInstantiate.transform.parent.parent.name == "Chest"){

                    artifactChestInstantiate.transform.parent.GetComponentInParent<Chest>().artifactChest = true;

                }
                
                if(artifactChestInstantiate.transform.parent.parent.parent.name == "Cabinet"){

                    artifactChestInstantiate.transform.parent.GetComponentInParent<Draw>().artifactChest = true;

                }
            }

			if(PlayerPrefs.GetInt("Level") == 6){

                GameObject artifactChestInstantiate = (GameObject)Instantiate(artifactList[2], randomArtifactSpawn.transform.position, randomArtifactSpawn.transform.rotation);
                artifactChestInstantiate.transform.parent = randomArtifactSpawn.transform;
                artifactChestInstantiate.name = "Artifact Item";

                if(artifactChestInstantiate.transform.parent.parent.name == "Chest"){

                    artifactChestInstantiate.transform.parent.GetComponentInParent<Chest>().artifactChest = true;

                }
                
                if(artifactChestInstantiate.transform.parent.parent.parent.name == "Cabinet"){

                    artifactChestInstantiate.transform.parent.GetComponentInParent<Draw>().artifactChest = true;

                }
            }
			
			if(PlayerPrefs.GetInt("Level") == 7){

                GameObject artifactChestInstantiate = (GameObject)Instantiate(artifactList[3], randomArtifactSpawn.transform.position, randomArtifactSpawn.transform.rotation);
                artifactChestInstantiate.transform.parent = randomArtifactSpawn.transform;
                artifactChestInstantiate.name = "Artifact Item";

                if(artifactChestInstantiate.transform.parent.parent.name == "Chest"){

                    artifactChestInstantiate.transform.parent.GetComponentInParent<Chest>().artifactChest = true;

                }
                
                if(artifactChestInstantiate.transform.parent.parent.parent.name == "Cabinet"){

                    artifactChestInstantiate.transform.parent.GetComponentInParent<Draw>().artifactChest = true;

                }
            }

        }

    }

    /// <summary>
    /// The ghost uses the girl's markers, with the same random pick at height 0.
    /// </summary>
    public void SpawnGhost(){

        if(GameObject.Find("Ghost") == null && girlSpawnPoints.Length > 0){

            ghostSpawnTimer = 0.0f;

            randomSpawn = Random.Range(0, girlSpawnPoints.Length);

            ghost.transform.position = new Vector3(girlSpawnPoints[randomSpawn].transform.position.x, 0, girlSpawnPoints[randomSpawn].transform.position.z);
            ghost.SetActive(true);

        }

    }

    /// <summary>
    /// Moves the mist object to a random marker at height 0 and activates it, resetting its timer.
    /// </summary>
    public void SpawnMist(){

        if(GameObject.Find("Mist") == null && mistSpawnPoints.Length > 0){

            mistSpawnTimer = 0.0f;

            randomSpawn = Random.Range(0, mistSpawnPoints.Length);

            mist.transform.position = new Vector3(mistSpawnPoints[randomSpawn].transform.position.x, 0, mistSpawnPoints[randomSpawn].transform.position.z);
            mist.SetActive(true);

        }

    }

    /// <summary>
    /// Unlike the other timed spawns, this creates a new instance each time without checking for an
    /// existing baby, so babies accumulate up to totalBaby; at level 7 that is one every 60
    /// seconds, five in total.
    /// </summary>
    public void SpawnBaby(){

        babySpawnTimer = 0.0f;

        randomSpawn = Random.Range(0, babySpawnPoints.Length);

        GameObject babyInstantiate = Instantiate(babyPrefab, new Vector3(babySpawnPoints[randomSpawn].transform.position.x, 0, babySpawnPoints[randomSpawn].transform.position.z), babySpawnPoints[randomSpawn].transform.rotation) as GameObject;
        babyInstantiate.name = "Baby";
        babyInstantiate.transform.parent = this.transform;

        babyIndex += 1;

    }

    /// <summary>
    /// Moves the shadow corpse to a random marker at height 0 and activates it when it is not
    /// already active.
    /// </summary>
    public void SpawnShadowCorpse(){

        if(GameObject.Find("ShadowCorpse") == null && shadowCorpseSpawnPoints.Length > 0){

            shadowCorpseSpawnTimer = 0.0f;

            randomSpawn = Random.Range(0, shadowCorpseSpawnPoints.Length);

            shadowCorpse.transform.position = new Vector3(shadowCorpseSpawnPoints[randomSpawn].transform.position.x, 0, shadowCorpseSpawnPoints[randomSpawn].transform.position.z);
            shadowCorpse.SetActive(true);

        }

    }

    /// <summary>
    /// Same pattern as the shadow corpse, for the ghost lady.
    /// </summary>
    public void SpawnGhostLady(){

        if(GameObject.Find("GhostLady") == null && ghostLadySpawnPoints.Length > 0){

            ghostLadySpawnTimer = 0.0f;

            randomSpawn = Random.Range(0, ghostLadySpawnPoints.Length);

            ghostLady.transform.position = new Vector3(ghostLadySpawnPoints[randomSpawn].transform.position.x, 0, ghostLadySpawnPoints[randomSpawn].transform.position.z);
            ghostLady.SetActive(true);

        }

    }

    /// <summary>
    /// Places a skull 0.5 units up at a random dead skeleton marker, using that marker's rotation.
    /// </summary>
    public void SpawnSkullHellmode(){

        if(GameObject.Find("SkullHellmode") == null && deadSkeletonSpawnPoints.Length > 0){

            skullSpawnTimer = 0.0f;

            randomSpawn = Random.Range(0, deadSkeletonSpawnPoints.Length);
            // Range(0, 100) yields 0 to 99; values 2 to 99 (98 in 100) give the regular skull and
            // 0 or 1 (2 in 100) the gold one.
            int skullLuck = Random.Range(0, 100);

            if(skullLuck > 1){

                GameObject skullHellmodeInstantiate = Instantiate(skullHellmodePrefab[0], new Vector3(deadSkeletonSpawnPoints[randomSpawn].transform.position.x, 0.5f, deadSkeletonSpawnPoints[randomSpawn].transform.position.z), deadSkeletonSpawnPoints[randomSpawn].transform.rotation) as GameObject;
                skullHellmodeInstantiate.name = "SkullHellmode";
                
            }else{

                GameObject skullGoldHellmodeInstantiate = Instantiate(skullHellmodePrefab[1], new Vector3(deadSkeletonSpawnPoints[randomSpawn].transform.position.x, 0.5f, deadSkeletonSpawnPoints[randomSpawn].transform.position.z), deadSkeletonSpawnPoints[randomSpawn].transform.rotation) as GameObject;
                skullGoldHellmodeInstantiate.name = "SkullGoldHellmode";

            }

        }

    }

}
