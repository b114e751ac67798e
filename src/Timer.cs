/*
 * Runs the level clock for two modes: a countdown that ends the player's run on levels 4 and 5,
 * and an elapsed-time mode for level 9 that wakes or spawns skeletons more often as the skull
 * count rises. Start picks the countdown length from the saved Level value. FixedUpdate turns
 * scene time into the minutes, seconds and textTime fields. OnGUI reads those same fields to draw
 * the clock and to act when the countdown reaches 0:00. Shared one-shot flags (playOnce, awakeOne
 * and the boss flags) keep checks that match for a whole second from firing on every physics step.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	
	/// <summary>
	/// Countdown length in whole minutes. Start sets it to 10 for levels 4 and 5 and to 0 for level
	/// 9, and leaves the Inspector value for any other level. The hell mode clock never reads it.
	/// </summary>
	public int levelTimer;
	/// <summary>
	/// Written only in FixedUpdate. OnGUI reads minutes and seconds to detect 0:00, so they keep
	/// their last values once FixedUpdate stops updating them.
	/// </summary>
	protected float timePlayed;
	protected int minutes;
	protected int seconds;
	protected int mseconds;
	/// <summary>
	/// Static, so the last formatted clock string is reachable through the class without an
	/// instance. In countdown mode it holds the time remaining; in hell mode it holds the time
	/// elapsed.
	/// </summary>
	public static string textTime;
	public GUIStyle timerStyle;
	public GUIStyle subtitleStyle;
	public GUIStyle counterStyle;
	public GUIStyle subtitle02Style;	
	public AudioClip chimeSound;
	public AudioClip countdownSound;
	/// <summary>
	/// Debounce for countdown sounds. Once a sound sets it, FixedUpdate raises playOnceTimer by 2
	/// per second until it passes 2, so the flag clears after about one second and the same
	/// displayed second cannot trigger a sound twice.
	/// </summary>
	protected bool playOnce;
	protected float  playOnceTimer;
	/// <summary>
	/// Nothing happens in FixedUpdate or OnGUI until this is true. hellmode then chooses between
	/// the countdown branch and the elapsed-time branch.
	/// </summary>
	public bool startTimer;
	public bool hellmode;
	protected int randomDeadSkeleton;
	protected int randomDeadSkeletonSpawn;
	/// <summary>
	/// Set when a skeleton is woken or spawned on a trigger second, and cleared on the second after
	/// it. Without it, every physics step within that second would wake another skeleton.
	/// </summary>
	protected bool awakeOne;
	/// <summary>
	/// One-shot boss flags, one per skull threshold (10, 20, 30, 40, 50). Nothing here clears them,
	/// so each threshold marks at most one boss skeleton per level load.
	/// </summary>
	protected bool boss10;
	protected bool boss20;
	protected bool boss30;
	protected bool boss40;
	protected bool boss50;

	/// <summary>
	/// Reads the saved Level key once. Levels 4 and 5 get a 10 minute countdown.
	/// </summary>
	void Start () {
		if (PlayerPrefs.GetInt("Level") == 4) {			
			levelTimer = 10;		
		}
		if (PlayerPrefs.GetInt("Level") == 5) {			
			levelTimer = 10;		
		}
		if (PlayerPrefs.GetInt("Level") == 9) {			
			levelTimer = 0;		
		}
	}
		
	/// <summary>
	/// Runs once per physics step. It does nothing while the player's Health, found in the parent
	/// of the main camera, reports dead, so the clock freezes at death.
	/// </summary>
	void FixedUpdate () {		
		if(!Camera.main.transform.GetComponentInParent<Health>().dead) {
			if(startTimer) {			
				if(!hellmode){					
					// Keeps playOnce set for about one second after a sound, then clears it. When
					// playOnce is already false, the else branch just keeps the timer at zero.
					if(playOnce && playOnceTimer <= 2) {
						playOnceTimer += 2 * Time.deltaTime;
					} else {
						playOnce = false;
						playOnceTimer = 0;
					}						
					
					// The countdown starts 20 seconds after the level loads.
					timePlayed = Time.timeSinceLevelLoad - (20);				
					minutes = Mathf.FloorToInt(timePlayed/60);
					seconds = Mathf.FloorToInt(timePlayed % 60);
					// Shows time remaining. With levelTimer 10 and timePlayed 75, minutes is 1 and
					// seconds is 15, so the text is (9 - 1):(59 - 15) = "8:44".
					textTime = string.Format("{0:0}:{1:00}", ((levelTimer - 1) - minutes), (59 - seconds));
					
					//Play sound
					if(((levelTimer - 1) - minutes >= 2) && (59 - seconds == 0 && !playOnce)) {
						AudioSource.PlayClipAtPoint(chimeSound, transform.position);
						playOnce = true;
					}
					if (((levelTimer - 1) - minutes == 1) && (59 - seconds == 0 && !playOnce)) {
						AudioSource.PlayClipAtPoint(chimeSound, transform.position);
						playOnce = true;
					}						
					// At 0:59, the start of the last minute, sets the static MusicControl flags
					// musicUp to false and musicDown to true.
					if ((((levelTimer - 1) - minutes) == 0) && (59 - seconds == 59)) {
						MusicControl.musicUp = false;
						MusicControl.musicDown = true;
					}
					// Plays the countdown clip at 0:10, 0:08 and 0:06. The debounce clears in
					// about a second, so the two-second gaps let each of these seconds sound once.
					if (((levelTimer - 1) - minutes) == 0) {						
						if (59 - seconds == 10 || 59 - seconds == 8 || 59 - seconds == 6) {
							if(!playOnce) {
								AudioSource.PlayClipAtPoint(countdownSound, transform.position);											
								playOnce = true;
							}
						}						
					}
					// At 0:04 and 0:02 the countdown clip also starts the "Burning" particle
					// system, found under the main camera's parent.
					if (((levelTimer - 1) - minutes) == 0) {
						if (59 - seconds == 4 || 59 - seconds == 2) {
							if(!playOnce) {
								AudioSource.PlayClipAtPoint(countdownSound, transform.position);																
								playOnce = true;
								Camera.main.transform.parent.FindChild("Burning").GetComponent<ParticleSystem>().Play();
							}
						}						
					}										
				}

				// Elapsed-time mode has no 20 second offset and never reads levelTimer. With
				// timeSinceLevelLoad 95, the text is "1:35".
				if(hellmode) {												 
					
					timePlayed = Time.timeSinceLevelLoad;				
					minutes = Mathf.FloorToInt(timePlayed/60);
					seconds = Mathf.FloorToInt(timePlayed % 60);
					textTime = string.Format("{0:0}:{1:00}", minutes, seconds);
				
					// Skull count picks the wake interval: 0–9 skulls every 30 s, 10–29 every 20
					// s, 30–49 every 10 s, 50 or more every 5 s. Every tier waits until minutes is
					// above 0, so nothing wakes in the first minute.
					if(Inventory.skulls >= 0 && Inventory.skulls < 10) {							
						if (minutes >= 1) {						
							if (seconds == 0 || seconds == 30) {
								// First choice: wake a random corpse already in the Spawner's
								// deadSkeletonsList and remove it from the list. That way the same
								// corpse cannot be picked again.
								if (!awakeOne && GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.Count > 0) {
									randomDeadSkeleton = Random.Range(0, GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.Count);
									GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList[randomDeadSkeleton].GetComponent<DeadSkeletonAI>().forceAwake = true;
									GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.RemoveAt(randomDeadSkeleton);
									// Setting awakeOne here also blocks the spawn block below on
									// this step. Without it, taking the last corpse would drop the
									// list count to 0 and a second skeleton would spawn at once.
									awakeOne = true;								
								} 
							}							
						} 
						if(minutes > 0) {
							if (seconds == 0 || seconds == 30) {
								// Fallback when there are no corpses: build a new skeleton from
								// the prefab at a random spawn point. It uses the point's x and z
								// at ground height 0 and only the point's yaw.
								if (!awakeOne && GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.Count == 0) {
									randomDeadSkeletonSpawn = Random.Range(0, GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints.Length);
									GameObject TempInstance = Instantiate(GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonPrefab,						
										new Vector3(GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints[randomDeadSkeletonSpawn].transform.position.x,
										0,
										GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints[randomDeadSkeletonSpawn].transform.position.z),
										Quaternion.Euler(0, GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints[randomDeadSkeletonSpawn].transform.eulerAngles.y, 0)) as GameObject; 												
 									// The new skeleton is named, parented under Spawner and forced
 									// awake like a woken corpse. It is not added to
 									// deadSkeletonsList.
 									TempInstance.name = "Dead Skeleton";
									TempInstance.transform.parent = GameObject.Find("Spawner").transform;
									TempInstance.GetComponent<DeadSkeletonAI>().forceAwake = true;
									awakeOne = true;										
								} 
							}							
						}								
						// Clears the one-per-second guard one second after each trigger second (1
						// and 31 here), so the next trigger second can act.
						if (minutes > 0) {
							if (seconds == 1 || seconds == 31) {
								if (awakeOne) {
									awakeOne = false;								
								}
							}							
						}							
					} else if (Inventory.skulls >= 10 && Inventory.skulls < 30) {
						// Same wake-then-spawn pattern every 20 seconds. In this tier the chosen
						// skeleton may also become a boss.
						if (minutes > 0) {						
							if (seconds == 0 || seconds == 20 || seconds == 40) {
								if (!awakeOne && GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.Count > 0) {
									randomDeadSkeleton = Random.Range(0, GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.Count);
									// The first wake at 10 or more skulls marks a boss and adds a
									// message to the Game Manager's TextDisplay foundNotes.
									// Because of the else-if, a player who jumps straight past 20
									// gets the 10 boss now and the 20 boss on a later wake.
									if(!boss10 && Inventory.skulls >= 10) {
										boss10 = true;
										GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList[randomDeadSkeleton].GetComponent<DeadSkeletonAI>().bossSkeleton = true;						
										GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("A GREATER EVIL HAS ENTERED THE DUNGEON");
									} else if (!boss20 && Inventory.skulls >= 20) {
										boss20 = true;
										GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList[randomDeadSkeleton].GetComponent<DeadSkeletonAI>().bossSkeleton = true;						
										GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("A GREATER EVIL HAS ENTERED THE DUNGEON");
									}
									GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList[randomDeadSkeleton].GetComponent<DeadSkeletonAI>().forceAwake = true;
									GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.RemoveAt(randomDeadSkeleton);
									awakeOne = true;								
								} 
							}							
						} 
						if(minutes > 0) {
							if (seconds == 0 || seconds == 20 || seconds == 40) {
								if (!awakeOne && GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.Count == 0) {
									randomDeadSkeletonSpawn = Random.Range(0, GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints.Length);
									GameObject TempInstance = Instantiate(GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonPrefab,						
										new Vector3(GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints[randomDeadSkeletonSpawn].transform.position.x,
										0,
										GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints[randomDeadSkeletonSpawn].transform.position.z),
										Quaternion.Euler(0, GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints[randomDeadSkeletonSpawn].transform.eulerAngles.y, 0)) as GameObject; 												
 									TempInstance.name = "Dead Skeleton";
									TempInstance.transform.parent = GameObject.Find("Spawner").transform;																
									// Same boss rule for a newly spawned skeleton. Both paths
									// share the flags, so whichever comes first claims the boss.
									if(!boss10 && Inventory.skulls >= 10) {
										boss10 = true;
										TempInstance.GetComponent<DeadSkeletonAI>().bossSkeleton = true;						
										GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("A GREATER EVIL HAS ENTERED THE DUNGEON");
									} else if (!boss20 && Inventory.skulls >= 20) {
										boss20 = true;
										TempInstance.GetComponent<DeadSkeletonAI>().bossSkeleton = true;						
										GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("A GREATER EVIL HAS ENTERED THE DUNGEON");
									}									
									TempInstance.GetComponent<DeadSkeletonAI>().forceAwake = true;
									awakeOne = true;										
								} 
							}							
						}								
						if (minutes > 0) {
							// Reset seconds are one past each 20-second trigger: 1, 21 and 41.
							if (seconds == 1 || seconds == 21 || seconds == 41) {
								if (awakeOne) {
									awakeOne = false;								
								}
							}							
						}
					} else if (Inventory.skulls >= 30 && Inventory.skulls < 50) {
						// At 30–49 skulls, triggers come every 10 seconds. Bosses are tied to the
						// 30 and 40 thresholds with the same else-if order as the tier above.
						if (minutes > 0) {						
							if (seconds == 0 || seconds == 10 || seconds == 20 || seconds == 30 || seconds == 40 || seconds == 50) {
								if (!awakeOne && GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.Count > 0) {
									randomDeadSkeleton = Random.Range(0, GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.Count);
									if(!boss30 && Inventory.skulls >= 30) {
										boss30 = true;
										GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList[randomDeadSkeleton].GetComponent<DeadSkeletonAI>().bossSkeleton = true;						
										GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("A GREATER EVIL HAS ENTERED THE DUNGEON");
									} else if (!boss40 && Inventory.skulls >= 40) {
										boss40 = true;
										GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList[randomDeadSkeleton].GetComponent<DeadSkeletonAI>().bossSkeleton = true;						
										GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("A GREATER EVIL HAS ENTERED THE DUNGEON");
									}
									GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList[randomDeadSkeleton].GetComponent<DeadSkeletonAI>().forceAwake = true;
									GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.RemoveAt(randomDeadSkeleton);
									awakeOne = true;								
								} 
							}							
						} 
						if(minutes > 0) {
							if (seconds == 0 || seconds == 10 || seconds == 20 || seconds == 30 || seconds == 40 || seconds == 50) {
								if (!awakeOne && GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.Count == 0) {
									randomDeadSkeletonSpawn = Random.Range(0, GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints.Length);
									GameObject TempInstance = Instantiate(GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonPrefab,						
										new Vector3(GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints[randomDeadSkeletonSpawn].transform.position.x,
										0,
										GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints[randomDeadSkeletonSpawn].transform.position.z),
										Quaternion.Euler(0, GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints[randomDeadSkeletonSpawn].transform.eulerAngles.y, 0)) as GameObject; 												
 									TempInstance.name = "Dead Skeleton";
									TempInstance.transform.parent = GameObject.Find("Spawner").transform;																
									if(!boss30 && Inventory.skulls >= 30) {
										boss30 = true;
										TempInstance.GetComponent<DeadSkeletonAI>().bossSkeleton = true;						
										GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("A GREATER EVIL HAS ENTERED THE DUNGEON");
									} else if (!boss40 && Inventory.skulls >= 40) {
										boss40 = true;
										TempInstance.GetComponent<DeadSkeletonAI>().bossSkeleton = true;						
										GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("A GREATER EVIL HAS ENTERED THE DUNGEON");
									}																	
									TempInstance.GetComponent<DeadSkeletonAI>().forceAwake = true;
									awakeOne = true;										
								} 
							}							
						}	
						if (minutes > 0) {
							// Reset seconds sit one past each trigger: 1, 11, 21, 31, 41 and 51.
							if (seconds == 1 || seconds == 11 || seconds == 21 || seconds == 31 || seconds == 41 || seconds == 51) {
								if (awakeOne) {
									awakeOne = false;								
								}
							}							
						}						
					} else if (Inventory.skulls >= 50) {
						// From 50 skulls, triggers come every 5 seconds. Only the boss50 flag
						// applies here.
						if (minutes > 0) {						
							if (seconds == 0 || seconds == 5 || seconds == 10 || seconds == 15 || seconds == 20 || seconds == 25 || seconds == 30 || seconds == 35 || seconds == 40 || seconds == 45 || seconds == 50 || seconds == 55) {
								if (!awakeOne && GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.Count > 0) {
									randomDeadSkeleton = Random.Range(0, GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.Count);
									if(!boss50 && Inventory.skulls >= 50) {
										boss50 = true;
										GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList[randomDeadSkeleton].GetComponent<DeadSkeletonAI>().bossSkeleton = true;						
										GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("A GREATER EVIL HAS ENTERED THE DUNGEON");
									} 
									GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList[randomDeadSkeleton].GetComponent<DeadSkeletonAI>().forceAwake = true;
									GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.RemoveAt(randomDeadSkeleton);
									awakeOne = true;								
								} 
							}							
						} 
						if(minutes > 0) {
							if (seconds == 0 || seconds == 5 || seconds == 10 || seconds == 15 || seconds == 20 || seconds == 25 || seconds == 30 || seconds == 35 || seconds == 40 || seconds == 45 || seconds == 50 || seconds == 55) {
								if (!awakeOne && GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonsList.Count == 0) {
									randomDeadSkeletonSpawn = Random.Range(0, GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints.Length);
									GameObject TempInstance = Instantiate(GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonPrefab,						
										new Vector3(GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints[randomDeadSkeletonSpawn].transform.position.x,
										0,
										GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints[randomDeadSkeletonSpawn].transform.position.z),
										Quaternion.Euler(0, GameObject.Find("Spawner").GetComponent<Spawner>().deadSkeletonSpawnPoints[randomDeadSkeletonSpawn].transform.eulerAngles.y, 0)) as GameObject; 												
 									TempInstance.name = "Dead Skeleton";
									TempInstance.transform.parent = GameObject.Find("Spawner").transform;																
									// Only checks boss50, because this tier is reached only at 50
									// or more skulls.
									if(!boss50 ) {
										boss50 = true;
										TempInstance.GetComponent<DeadSkeletonAI>().bossSkeleton = true;						
										GameObject.Find("Game Manager").GetComponent<TextDisplay>().foundNotes.Add("A GREATER EVIL HAS ENTERED THE DUNGEON");
									}																						
									TempInstance.GetComponent<DeadSkeletonAI>().forceAwake = true;
									awakeOne = true;										
								} 
							}							
						}	
						if (minutes > 0) {
							// Reset seconds are each trigger second plus one.
							if (seconds == 1 || seconds == 6 || seconds == 11 || seconds == 16 || seconds == 21 || seconds == 26 || seconds == 31 || seconds == 36 || seconds == 41 || seconds == 46 || seconds == 51 || seconds == 56) {
								if (awakeOne) {
									awakeOne = false;								
								}
							}							
						}
					}
				}
			}							
		}	
	}
	
	/// <summary>
	/// Draws the clock as GUI.Button calls with custom styles and ignores the returned click
	/// results. Both panels are hidden during a random scare and while the Game Manager's QuitGame
	/// exitMenu is open.
	/// </summary>
	void OnGUI () {	
		if(!RandomScare.randomScareInProgress) {					
			if (startTimer && !hellmode && !GameObject.Find("Game Manager").GetComponent<QuitGame>().exitMenu) {
				// The countdown panel shows only in the "Dungeon" scene on saved levels 4 and 5.
				if (Application.loadedLevelName == "Dungeon" && (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5)) {					
					// Zero-time check. It uses the minutes and seconds that FixedUpdate left
					// behind, so it fires once the remaining time reads 0:00.
					if(((levelTimer - 1) - minutes == 0) && 59 - seconds == 0) {										
						GUI.Button(new Rect(0, (Screen.height/2 - 50), (Screen.width/2), 75), "0:00", timerStyle);
						GUI.Button(new Rect(0, (Screen.height/2 + 25), (Screen.width/2), 50), "Time Left", subtitleStyle);
						// At zero, calls Attack(100) on the player's Health, starts the Burning
						// particles and sets timerDeath. OnGUI can run more than once per frame,
						// so these calls may repeat while the condition holds.
						Camera.main.transform.GetComponentInParent<Health>().Attack(100);
						Camera.main.transform.parent.FindChild("Burning").GetComponent<ParticleSystem>().Play();
						Camera.main.transform.GetComponentInParent<Health>().timerDeath = true;
					} else {
						// Shows the textTime string that FixedUpdate most recently wrote, under a
						// "Time Left" caption.
						GUI.Button(new Rect(0, (Screen.height/2 - 50), (Screen.width/2), 75), textTime, timerStyle);
						GUI.Button(new Rect(0, (Screen.height/2 + 25), (Screen.width/2), 50), "Time Left", subtitleStyle);					
					}
				}
			}		
		}
		if(!RandomScare.randomScareInProgress) {					
			if (startTimer && hellmode && !GameObject.Find("Game Manager").GetComponent<QuitGame>().exitMenu) {				
				// The hell mode panel shows only in the "Dungeon" scene on saved level 9. It sits
				// in the left half of the screen.
				if(Application.loadedLevelName == "Dungeon" && PlayerPrefs.GetInt("Level") == 9) {
					GUI.Button(new Rect(0, (Screen.height/2 - 50), (Screen.width/2), 75), textTime, timerStyle);
					GUI.Button(new Rect(0, (Screen.height/2 + 25), (Screen.width/2), 50), "Time Elapsed", subtitleStyle);							
					// The skull counter uses the full screen width, centred or aligned by
					// counterStyle, at the same height as the clock.
					GUI.Button(new Rect(0, (Screen.height/2 - 50), (Screen.width), 75), Inventory.skulls.ToString(), counterStyle);
					GUI.Button(new Rect(0, (Screen.height/2 + 25), (Screen.width), 50), "Skulls Collected", subtitle02Style);																
				}
			}										
		}
	}
}
