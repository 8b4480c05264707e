/*
 * Runs a brick-breaking level: it builds each level's brick layout, counts down timed power-ups
 * and moves to the next level when no counted bricks remain. Awake turns this object's child
 * transforms into a sorted list of slot positions. Start or removeBlock then starts a coroutine
 * that reads a level text resource and spawns one brick per slot, a short wait apart. Every frame,
 * Update lowers each active power-up timer, fills its icon and undoes the effect when the timer
 * runs out. When numberBrick reaches zero after a layout has fully loaded, Update advances
 * currentLevel, grants rewards at multiples of 5, clears the old bricks and loads the next layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;

public class ReadDataLv4 : MonoBehaviour {

    public int currentLevel = 1;
    public bool isstart = true;
    /// <summary>
    /// Brick prefabs indexed by the numbers read from the level file; index 0 spawns nothing but
    /// still takes up a slot, and a null entry makes its number skip the slot counter entirely.
    /// </summary>
    public GameObject[] bricks=new  GameObject[12];
    private Transform tran;
    /// <summary>
    /// Remaining seconds per power-up, indexed 0 ball power, 1 stock, 2 shoot, 3 ball clone, 4 to 7
    /// the x8/x6/x4/x2 multipliers, 8 diamond, 9 fast, 10 slow, 11 shrink, 12 expand, 13 stick.
    /// Update reads indices 0 to 13, so the array needs at least 14 entries after Start resizes it
    /// to listItems.Length.
    /// </summary>
    public float[] timeDurations=new float[14];
    /// <summary>
    /// Full length of a power-up, used only as the divisor for the icon fill; with 15 and 6 seconds
    /// left, the fill is 1 - 6/15 = 0.6.
    /// </summary>
    public float timeDuration=15;

    /// <summary>
    /// Points given for a cloned ball when the clone power-up expires.
    /// </summary>
    public List<GameObject> ballClones=new List<GameObject>();
    public int scoreBallClone = 1000;

    /// <summary>
    /// Count of bricks still to clear; Addblock adds to it and the level advances only once it is
    /// 0.
    /// </summary>
    public int numberBrick;
    /// <summary>
    /// Must be true for Update to check for level completion; Update sets it back to false when a
    /// level ends.
    /// </summary>
    public bool canGenBrick;
    public Text levelText;
       
    public GameObject stock;
    public GameObject shoot;
    public GameObject stick;
    public GameObject[] listItems;
    public Text numberBlocks;

    public bool ballPowerMode;
    public Text x2;
    public Text x4;
    public Text x6;
    public Text x8;


    public Sprite ballPower;
    public Sprite ballbackup;
    public Sprite diamond;
    public GameObject ballPowerPartical;

    public bool diamondMode;

    private int level;

    public Sprite ballBonus;


    #region getpositions

    /// <summary>
    /// Slot positions taken from the child transforms in Awake; slot n of a layout (1-based counter
    /// c) spawns at listPos[c - 1].
    /// </summary>
    public List<Vector2> listPos=new List<Vector2>();
    #endregion
    /// <summary>
    /// 1-based running slot counter for the layout being read; genBrick resets it to 0.
    /// </summary>
    public int c;


    private float max;
    public GameObject racket;
    Vector3 scale = new Vector3(1, 1, 1);
    private TextAsset textFile;
    /// <summary>
    /// Racket scale captured in Start; Expand, Shrinks and NormalRacketScale all scale from this
    /// value, so repeated calls do not compound.
    /// </summary>
    public Vector3 backupRacketScale;
    public bool isExpand;
    public bool isShrink;

    public bool scoreplus = true;

    public bool bootitems=true;

    /// <summary>
    /// When not empty, only slots whose counter value is in this list get a brick; the coroutine
    /// clears it after the last line of a layout.
    /// </summary>
    public List<int> ids=new List<int>();

    
      /// <summary>
      /// One cached delay object reused for every spawned brick instead of allocating a new one
      /// each time.
      /// </summary>
      WaitForSeconds wait=new WaitForSeconds(0.02f);


    void Awake()
    {
        // The result includes this object's own transform, which the name check below keeps out of
        // the slot list.
        Transform[] trans = GetComponentsInChildren<Transform>();

        if (trans.Length > 0)
        {
            for (int i = 0; i < trans.Length;i++ )
            {
                if (trans[i].gameObject.name != gameObject.name)
                {
                    listPos.Add(trans[i].transform.position);
                    // The placeholder children only mark positions; they are removed so that the
                    // children of this object later hold only spawned bricks.
                    DestroyObject(trans[i].gameObject);
                }
            }

        }

        // Sorting fixes the slot order that a layout's lines map onto, so layout files depend on
        // this comparer's order.
        listPos.Sort(new Vector2Comparer());
    }

	void Start () {
        tran = transform;
        // A saved CONTINUE flag of 1 hands setup to GameMaster.loadData instead of building the
        // current level's layout from file; Awake has already filled listPos before either path
        // runs.
        if (PlayerPrefs.HasKey(StaticStrings.CONTINUE) && PlayerPrefs.GetInt(StaticStrings.CONTINUE) ==1)
        {
            FindObjectOfType<GameMaster>().loadData();
        }
        else
        {
            genBrick(currentLevel);
        }
        if (levelText)
        {
            levelText.text = "" + currentLevel;
        }

        if (stock)
        {
            stock.SetActive(false);
        }

        if (shoot)
        {
            shoot.SetActive(false);
        }

        if (stick)
        {
            stick.SetActive(false);
        }

        if (listItems.Length>0)
        {
            // Resizing here replaces any size set in the inspector; the new array is all zeros, so
            // every power-up starts expired.
            timeDurations = new float[listItems.Length];
        }


        if (racket)
        {
            // Captured before any power-up can change the racket scale.
            backupRacketScale = racket.transform.localScale;
        }
	}

	void Update () {

        max = Mathf.Max(timeDurations);


        if (numberBlocks)
        {
            numberBlocks.text = "" + numberBrick;
        }
        //Item0 Ball Damage
        if (timeDurations[0] > 0)
        {
            timeDurations[0] -= Time.deltaTime;
            if (listItems[0])
            {
                listItems[0].transform.GetChild(0).GetComponent<Image>().fillAmount = 1-timeDurations[0] / timeDuration;
            }
        }
        else
        {
            if (ballPowerMode)
            {
                ballPowerDeActive();
            }
            if (listItems[0])
            {
		        listItems[0].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
            }
        }


        //Item1 stock
        if (timeDurations[1] > 0)
        {
            timeDurations[1] -= Time.deltaTime;
            if (listItems[1])
            {
		        listItems[1].transform.GetChild(0).GetComponent<Image>().fillAmount = 1-timeDurations[1] / timeDuration;
            }
        }
        else
        {
            if (stock && stock.activeSelf)
            {
                stock.SetActive(false);
            }
            if (listItems[1])
            {
                listItems[1].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
            }
        }



        //Item2 Shoot
        if (timeDurations[2] > 0)
        {
            timeDurations[2] -= Time.deltaTime;
            if (listItems[2])
            {
                listItems[2].transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - timeDurations[2] / timeDuration;
            }
        }
        else
        {
            if (shoot && shoot.activeSelf)
            {
                ShootLv4[] shootLv4s = shoot.GetComponentsInChildren<ShootLv4>();
                foreach (ShootLv4 shootLv4 in shootLv4s)
                {
                    shootLv4.StopShoot();
                }
                shoot.SetActive(false);
                if (listItems[2])
                {
                    listItems[2].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
                }
            }
        }


        //Item ball clone
        if (timeDurations[3] > 0)
        {
            timeDurations[3] -= Time.deltaTime;
            if (listItems[3])
            {
                listItems[3].transform.GetChild(0).GetComponent<Image>().fillAmount = 1- timeDurations[3] / timeDuration;
            }
        }
        else
        {
            // Each expired frame removes just one extra ball, the one at index 1, after adding
            // scoreBallClone at its position; with 3 balls, the extras are gone after two frames.
            if (GameMaster.Instance.balls.Count>1)
            {

                GameMaster.Instance.AddScore(scoreBallClone, GameMaster.Instance.balls[1].transform.position);
                
                DestroyObject(GameMaster.Instance.balls[1]);
                GameMaster.Instance.balls.Remove(GameMaster.Instance.balls[1]);
            }
            if (listItems[3])
            {
                listItems[3].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
            }
        }


        //item x8
        if (timeDurations[4] >0)
        {
            timeDurations[4]-=Time.deltaTime;
            if (listItems[4])
            {
                listItems[4].transform.GetChild(0).GetComponent<Image>().fillAmount = 1-timeDurations[4] / timeDuration;
            }
        }
        else if (currentLevel<20 && GameMaster.Instance.x8)
        {
            GameMaster.Instance.x8 = false;
            if (x8)
            {
                x8.color = Color.yellow;
            }
            if (listItems[4])
            {
                listItems[4].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
            }
        }

        //item x6
        if (timeDurations[5]>0)
        {
            timeDurations[5]-=Time.deltaTime;
            if (listItems[5])
            {
                listItems[5].transform.GetChild(0).GetComponent<Image>().fillAmount = 1-timeDurations[5] / timeDuration;
            }
        }
        else if (currentLevel < 15 && GameMaster.Instance.x6)
        {
            GameMaster.Instance.x6 = false;
            if (x6)
            {
                x6.color = Color.yellow;
            }
            if (listItems[5])
            {
                listItems[5].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
            }
        }

        //item x4
        if (timeDurations[6]>0)
        {
            timeDurations[6]-=Time.deltaTime;
            if (listItems[6])
            {
                listItems[6].transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - timeDurations[6] / timeDuration;
            }
        }
        else if (currentLevel < 10 && GameMaster.Instance.x4)
        {
            GameMaster.Instance.x4 = false;
            if (x4)
            {
                x4.color = Color.yellow;
            }
            if (listItems[6])
            {
                listItems[6].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
            }
        }

        //item x2
        if (timeDurations[7]>0)
        {
            timeDurations[7]-=Time.deltaTime;
            if (listItems[7])
            {
                listItems[7].transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - timeDurations[7] / timeDuration;
            }
        }
        else if (currentLevel < 5 && GameMaster.Instance.x2)
        {
            GameMaster.Instance.x2 = false;
            if (x2)
            {
                x2.color = Color.yellow;
            }
            if (listItems[7])
            {
                listItems[7].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
            }
        }

        //item diamond
        if (timeDurations[8]>0)
        {
            timeDurations[8]-=Time.deltaTime;
            if (listItems[8])
            {
                listItems[8].transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - timeDurations[8] / timeDuration;
            }
        }
        else if (timeDurations[8] <=0)
        {
            // DiamondModeDeActive does nothing unless diamondMode is set, so calling it every
            // expired frame only reverts the sprites once.
            DiamondModeDeActive();
            if (listItems[8])
            {
                listItems[8].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
            }
        }



        //item veryfast
        if (timeDurations[9]>0)
        {
            timeDurations[9]-=Time.deltaTime;
            if (listItems[9])
            {
                listItems[9].transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - timeDurations[9] / timeDuration;
            }
        }

        //item veryslow
        if (timeDurations[10]>0)
        {
            timeDurations[10]-=Time.deltaTime;
            if (listItems[10])
            {
                listItems[10].transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - timeDurations[10] / timeDuration;
            }
        }
        // Fast and slow share one reset: normal speed comes back only once both timers are out.
        // NormalSpeed runs on every such frame, but it only rescales velocity when currentSpeed is
        // exactly double or half of speed.
        if (timeDurations[10] <=0 && timeDurations[9]<=0)
        {
            NormalSpeed();
            if (listItems[9])
            {
                listItems[9].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
            }
            if (listItems[10])
            {
                listItems[10].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
            }
        }


        //item shrink
        if (timeDurations[11]>0)
        {
            timeDurations[11]-=Time.deltaTime;
            if (listItems[11])
            {
                listItems[11].transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - timeDurations[11] / timeDuration;
            }
        }

        //item expand
        if (timeDurations[12]>0)
        {
            timeDurations[12]-=Time.deltaTime;
            if (listItems[12])
            {
                listItems[12].transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - timeDurations[12] / timeDuration;
            }
        }
        
        // Shrink and expand share one reset, so the racket returns to backupRacketScale only when
        // neither timer is left; this runs every frame while both are out.
        if (timeDurations[12]<=0 && timeDurations[11]<=0)
        {
            
            NormalRacketScale();
            if (listItems[11])
            {
                listItems[11].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
            }
            if (listItems[12])
            {
                listItems[12].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
            }
        }

        //item Stick
        if (timeDurations[13]>0)
        {
            timeDurations[13]-=Time.deltaTime;
            if (listItems[13])
            {
                listItems[13].transform.GetChild(0).GetComponent<Image>().fillAmount = 1 - timeDurations[13] / timeDuration;
            }
        }
        else if (timeDurations[13] <=0) 
        {
            // Only on the frame the stick object is turned off are balls without haveStick sent on
            // with Bounce.
            if (stick && stick.activeSelf)
            {
                stick.SetActive(false);
                if (GameMaster.Instance.balls.Count > 0)
                {
                    foreach (GameObject ball in GameMaster.Instance.balls)
                    {
                        if (!ball.GetComponent<Ball>().haveStick)
                        {
                            ball.GetComponent<Ball>().Bounce();
                        }
                    }
                }
            }
            if (listItems[13])
            {
                listItems[13].transform.GetChild(0).GetComponent<Image>().fillAmount = 1;
            }
        }
        
        if (canGenBrick)
        {
            // isstart stays true while a layout is still loading, so a brick count of 0 part way
            // through spawning does not end the level.
            if (numberBrick == 0 && currentLevel > 0 && !isstart)
            {
                SoundManager.instance.PlaySound(SoundManager.instance.levelCompletedSound, SoundManager.instance.volumeSound);
                
                // Cleared at once so this block runs a single time per finished level.
                canGenBrick = false;
                currentLevel++;

                unlockAchievement();

                // Passing levels 5, 10, 15 and 20 turns on the x2, x4, x6 and x8 multipliers for
                // good and colors their labels cyan.
                if (currentLevel == 5)
                {
                    if (!GameMaster.Instance.x2)
                    {
                        GameMaster.Instance.x2 = true;
                        if (x2)
                        {
                            x2.color = Color.cyan;
                        }
                    }
                }
                else if (currentLevel == 10)
                {
                    if (!GameMaster.Instance.x4)
                    {
                        GameMaster.Instance.x4 = true;
                        if (x4)
                        {
                            x4.color = Color.cyan;
                        }
                    }
                }
                else if (currentLevel == 15)
                {
                    if (!GameMaster.Instance.x6)
                    {
                        GameMaster.Instance.x6 = true;

                        if (x6)
                        {
                            x6.color = Color.cyan;
                        }
                    }
                }
                else if (currentLevel == 20)
                {
                    if (!GameMaster.Instance.x8)
                    {
                        GameMaster.Instance.x8 = true;
                        if (x8)
                        {
                            x8.color = Color.cyan;
                        }
                    }
                }
                // Blocks another completion check until readTextFileLines finishes the next layout
                // and sets it back to false.
                isstart = true;
                if (levelText)
                {
                    levelText.text = "" + (currentLevel);
                    // An extra life is given on every level that is a multiple of 5, but only when
                    // levelText is assigned, since this check sits inside that branch.
                    if ((currentLevel % 5) == 0)
                    {
                        GameMaster.Instance.live += 1;
                        if (GameMaster.Instance.liveText)
                        {
                            GameMaster.Instance.liveText.text = "Life: " + GameMaster.Instance.live;
                        }
                    }
                }

                // Clears the old bricks and loads the layout for the new currentLevel.
                removeBlock();
           }
        }
	}



    /// <summary>
    /// Reports an achievement only at currentLevel 5, 10, ... 90, and only while the plugin service
    /// exists and reports being online. The PlayerPrefs key is written only after the unlock call,
    /// so an offline pass is tried again the next time that exact level is passed.
    /// </summary>
    private void unlockAchievement()
    {
        if (currentLevel == 5 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_5))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_5);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_5, 1);
            }

        }
        else if (currentLevel == 10 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_10))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_10);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_10, 1);
            }

        }
        else if (currentLevel == 15 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_15))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_15);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_15, 1);
            }

        }
        else if (currentLevel == 20 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_20))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_20);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_20, 1);
            }

        }
        else if (currentLevel == 25 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_25))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_25);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_25, 1);
            }

        }
        else if (currentLevel == 30 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_30))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_30);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_30, 1);
            }

        }
        else if (currentLevel == 35 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_35))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_35);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_35, 1);
            }

        }
        else if (currentLevel == 40 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_40))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_40);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_40, 1);
            }

        }
        else if (currentLevel == 45 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_45))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_45);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_45, 1);
            }

        }
        else if (currentLevel == 50 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_50))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_50);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_50, 1);
            }

        }
        else if (currentLevel == 55 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_55))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_55);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_55, 1);
            }

        }
        else if (currentLevel == 60 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_60))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_60);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_60, 1);
            }

        }
        else if (currentLevel == 65 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_65))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_65);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_65, 1);
            }

        }
        else if (currentLevel == 70 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_70))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_70);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_70, 1);
            }

        }
        else if (currentLevel == 75 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_75))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_75);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_75, 1);
            }

        }
        else if (currentLevel == 80 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_80))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_80);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_80, 1);
            }

        }
        else if (currentLevel == 85 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_85))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_85);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_85, 1);
            }

        }
        else if (currentLevel == 90 && !PlayerPrefs.HasKey(Googleid.achievement_passed_level_90))
        {
            if (PluginService.INSTANCE && PluginService.INSTANCE.isOnline())
            {
                PluginService.INSTANCE.UnlockAchievement(Googleid.achievement_passed_level_90);
                PlayerPrefs.SetInt(Googleid.achievement_passed_level_90, 1);
            }

        }
    }

    /// <summary>
    /// Setting every timer to 0 makes the next Update run each power-up's expiry branch, which
    /// removes the active effects.
    /// </summary>
    public void StopItems()
    {
        for(int i=0;i< timeDurations.Length;i++)
        {
            timeDurations[i] = 0;
        }
    }

/// <summary>
/// Permet de remove les bricks
/// </summary>
    void removeBlock()
    {
        // With no children there is nothing to destroy, so the next layout is built straight away.
        if (tran.childCount == 0)
        {
            genBrick(currentLevel);
            return;
        }
        // Destroy waits until the end of the frame, so childCount stays the same during this loop
        // and the last index is still reached to start the next layout.
        for (int i = 0; i < tran.childCount; i++)
        {
            if (tran.GetChild(i).gameObject)
            {
                Destroy(tran.GetChild(i).gameObject);
            }
            if (i == tran.childCount - 1)
            {
                // Resetting here drops any count left from the old layout before the new one adds
                // to it.
                numberBrick = 0;
                genBrick(currentLevel);
                break;
            }
        }
    }

/// <summary>
/// Permet de generer les blocks de chaque level
/// </summary>
    public void genBrick(int level)
    {
            c = 0;
            // Levels wrap over 50 layout files: level 57 loads 7 and level 100 loads 50, since 100
            // % 50 is 0.
            if (level%50 > 0)
            {
                StartCoroutine(readTextFileLines((level%50)));
            }
            else
            {
                StartCoroutine(readTextFileLines(50));
            }
    }

    /// <summary>
    /// Reads one layout resource and spawns its slots one every 0.02 seconds, so a layout appears
    /// over several frames. The first three lines are skipped, and each later non-empty line must
    /// parse as an integer prefab index, with -1 standing for index 0.
    /// </summary>
    IEnumerator readTextFileLines(int lv)
    {
        // Pads the number to three digits: 7 becomes "007" and 23 becomes "023"; any value outside
        // 1 to 50 falls back to "001".
        string level = "001";
        if (lv > 0 && lv < 10)
        {
            level = "00" + lv;
        }
        else if (lv >= 10 && lv <= 50)
        {
            level = "0" + lv;
        }

        textFile = Resources.Load("levels/" + level, typeof(TextAsset)) as TextAsset;
        var linesInFile = textFile.text.Split('\n');

        // Empty lines add no slot, so they do not move later bricks to other positions.
        for (int i = 3; i < linesInFile.Length; i++)
        {
            if (linesInFile[i] != null && linesInFile[i] != string.Empty)
            {
                if (System.Int32.Parse(linesInFile[i]) != -1)
                {
                    Addblock(int.Parse(linesInFile[i]));
                    yield return wait;
                }
                else
                {
                    // -1 is sent as index 0, which moves the slot counter on without spawning a
                    // brick.
                    Addblock(0);
                    yield return wait;
                }
            }

            // Runs after the last line's wait, so isstart turns false only once every brick is in
            // place; a file with three or fewer lines never gets here and leaves isstart true.
            if (i == linesInFile.Length - 1)
            {
                ids.Clear();
                isstart = false;
            }
        }
    }

    /// <summary>
    /// Spawns prefab bricks[i] at the next slot and adds to numberBrick: index 1 adds nothing,
    /// index 2 adds 2 and any other index above 0 adds 1. The slot counter c moves on for every
    /// index with a non-null prefab, including 0, so layout lines and slot positions stay in step.
    /// </summary>
    void Addblock(int i)
    {

        if (ids.Count == 0)
        {
            if (bricks[i] != null)
            {
                c++;
                if (i > 0)
                {
                    var temp = Instantiate(bricks[i], listPos[c - 1], Quaternion.identity);
                    // Naming each brick after its slot number ties a spawned brick to its position
                    // in the layout.
                    temp.name = "" + c;
                    temp.transform.SetParent(tran);
                    temp.transform.localScale = scale;
                    if (i != 1)
                    {
                        if (i == 2)
                        {
                            numberBrick = numberBrick + 2;
                        }
                        else
                        {
                            numberBrick = numberBrick + 1;
                        }
                    }
                }
            }
        }
        else if(ids.Count > 0)
        {
            if (bricks[i] != null)
            {
                c++;
                // With ids set, slots not in the list are skipped but still counted, so the bricks
                // that are spawned keep their usual positions.
                if (i > 0 && ids.Contains(c))
                {
                    var temp = Instantiate(bricks[i], listPos[c - 1], Quaternion.identity);
                    temp.name = "" + c;
                    temp.transform.SetParent(tran);
                    temp.transform.localScale = scale;
                    if (i != 1)
                    {
                        if (i == 2)
                        {
                            numberBrick = numberBrick + 2;
                        }
                        else
                        {
                            numberBrick = numberBrick + 1;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scales each ball's velocity by the ratio of the target to the current speed, so it works
    /// from normal or fast speed. With speed 10 and currentSpeed 20, the factor is 5 / 20 = 0.25.
    /// currentSpeed must not be 0.
    /// </summary>
    public void ReduceSpeed()
    {
        foreach (GameObject ball in GameMaster.Instance.balls)
        {
            if (ball.GetComponent<Rigidbody2D>() && ball.GetComponent<Ball>())
            {

                // Balls already at half speed are left alone, so calling this again does not slow
                // them further.
                if (ball.GetComponent<Ball>().currentSpeed != (0.5f * ball.GetComponent<Ball>().speed))
                {
                    Vector2 temp = ball.GetComponent<Rigidbody2D>().velocity;
                    ball.GetComponent<Rigidbody2D>().velocity = (0.5f * ball.GetComponent<Ball>().speed / ball.GetComponent<Ball>().currentSpeed) * temp;
                    ball.GetComponent<Ball>().currentSpeed = ball.GetComponent<Ball>().speed / 2;
                }

            }

        }
    }

    /// <summary>
    /// The counterpart of ReduceSpeed: with speed 10 and currentSpeed 5, the factor is 20 / 5 = 4,
    /// giving a final speed of 20.
    /// </summary>
    public void IncreaseSpeed()
    {
        foreach (GameObject ball in GameMaster.Instance.balls)
        {
            if (ball.GetComponent<Rigidbody2D>() && ball.GetComponent<Ball>())
            {
                if (ball.GetComponent<Ball>().currentSpeed != (2 * ball.GetComponent<Ball>().speed))
                {
                    Vector2 temp = ball.GetComponent<Rigidbody2D>().velocity;
                    ball.GetComponent<Rigidbody2D>().velocity = (2 * ball.GetComponent<Ball>().speed / ball.GetComponent<Ball>().currentSpeed) * temp;
                    ball.GetComponent<Ball>().currentSpeed = (2 * ball.GetComponent<Ball>().speed);
                }

            }
        }
    }

    /// <summary>
    /// Undoes only an exact 2x or 0.5x speed; any other currentSpeed keeps its velocity and just
    /// has currentSpeed set back to speed.
    /// </summary>
    public void NormalSpeed()
    {
        foreach (GameObject ball in GameMaster.Instance.balls)
        {
            if (ball.GetComponent<Rigidbody2D>() && ball.GetComponent<Ball>())
            {
                Vector2 temp = ball.GetComponent<Rigidbody2D>().velocity;

                if (ball.GetComponent<Ball>().currentSpeed == (2 * ball.GetComponent<Ball>().speed))
                {
                    ball.GetComponent<Rigidbody2D>().velocity = (0.5f) * temp;
                }
                else if (ball.GetComponent<Ball>().currentSpeed == (0.5f * ball.GetComponent<Ball>().speed))
                {
                    ball.GetComponent<Rigidbody2D>().velocity = (2.0f) * temp;
                }

                ball.GetComponent<Ball>().currentSpeed = ball.GetComponent<Ball>().speed;

            }
        }
    }

    /// <summary>
    /// Restores the racket to its captured scale and clears both size flags.
    /// </summary>
    public void NormalRacketScale()
    {
        if (racket)
        {
            racket.transform.localScale = new Vector3(backupRacketScale.x, backupRacketScale.y, backupRacketScale.z);
            isShrink = false;
            isExpand = false;

            if (GameMaster.Instance.balls.Count > 0)
            {
                foreach (GameObject ball in GameMaster.Instance.balls)
                {
                    bool istrue = false;
                    // A ball riding on the racket is detached, given GameMaster's ball scale, and
                    // attached again. Setting parent keeps world scale, so the ball keeps its
                    // usual size after the racket's scale changes instead of stretching with it.
                    if (ball && racket.transform == ball.transform.parent)
                    {
                        istrue = true;
                        ball.transform.parent = null;
                        ball.transform.localScale = GameMaster.Instance.ballLocalScale;
                    }
                    if (ball && istrue)
                    {
                        ball.transform.parent = racket.transform;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Makes the racket 1.5 times as wide as the captured scale, leaving height and depth alone; a
    /// base width of 2 becomes 3.
    /// </summary>
    public void Expand()
    {
        if (racket)
        {
            isExpand = true;
            isShrink = false;
            racket.transform.localScale = new Vector3(backupRacketScale.x * 1.5f, backupRacketScale.y, backupRacketScale.z);
            if (GameMaster.Instance.balls.Count > 0)
            {
                foreach (GameObject ball in GameMaster.Instance.balls)
                {
                    bool istrue = false;
                    if (ball && racket.transform == ball.transform.parent)
                    {
                        istrue = true;
                        ball.transform.parent = null;
                        ball.transform.localScale = GameMaster.Instance.ballLocalScale;
                    }
                    if (ball && istrue)
                    {
                        ball.transform.parent = racket.transform;
                    }
                }
            }

        }
    }

    public void Sticks()
    {
        if (stick)
        {
            stick.SetActive(true);
        }
    }

    /// <summary>
    /// Divides the captured width by 1.5, so a width of 3 becomes 2; Shrinks and Expand each set
    /// the scale from backupRacketScale rather than from the current scale.
    /// </summary>
    public void Shrinks()
    {
        if (racket)
        {
            isShrink = true;
            isExpand = false;
            racket.transform.localScale = new Vector3(backupRacketScale.x * 1 / 1.5f, backupRacketScale.y, backupRacketScale.z);
            if (GameMaster.Instance.balls.Count > 0)
            {
                foreach (GameObject ball in GameMaster.Instance.balls)
                {
                    bool istrue = false;
                    if (ball && racket.transform == ball.transform.parent)
                    {
                        istrue = true;
                        ball.transform.parent = null;
                        ball.transform.localScale = GameMaster.Instance.ballLocalScale;
                    }
                    if (ball && istrue)
                    {
                        ball.transform.parent = racket.transform;
                    }
                }
            }

        }
    }

    /// <summary>
    /// Turns on isTrigger for every non-stock Brick among the children, then, on the last child,
    /// gives each ball the power sprite and a particle effect. With no children the loop never
    /// runs, so the mode stays off.
    /// </summary>
    public void ballPowerActive()
    {
        if (!ballPowerMode)
        {
            for (int i = 0; i < tran.childCount; i++)
            {
                if (tran.GetChild(i).gameObject.GetComponent<Brick>() != null)
                {
                    if (!tran.GetChild(i).gameObject.GetComponent<Brick>().isStock)
                    {
                        tran.GetChild(i).gameObject.GetComponent<Brick>().isTrigger = true;
                    }

                }

                if (i == tran.childCount - 1)
                {
                    if (GameMaster.Instance.balls.Count > 0)
                    {
                        foreach (GameObject ball in GameMaster.Instance.balls)
                        {
                            ball.GetComponent<SpriteRenderer>().sprite = ballPower;
                            // The childCount check keeps a ball from getting a second effect;
                            // ballPowerDeActive relies on the effect being the ball's first child.
                            if (ballPowerPartical && ball && ball.transform.childCount==0)
                            {
                                GameObject effect = Instantiate(ballPowerPartical, ball.transform.position, Quaternion.identity);
                                effect.transform.parent = ball.transform;
                            }
                        }
                    }
                    ballPowerMode = true;
                    break;
                }
            }
        }

    }



    /// <summary>
    /// Switches every Brick child to its diamond sprite; the flag is set on the last child, so with
    /// no bricks the mode stays off and the call can happen again later.
    /// </summary>
    public void DiamondModeActive()
    {
        if (!diamondMode)
        {
            for (int i = 0; i < tran.childCount; i++)
            {
                if (tran.GetChild(i).gameObject.GetComponent<Brick>() != null)
                {

                    tran.GetChild(i).gameObject.GetComponent<Brick>().DiamondSprite();

                }

                if (i == tran.childCount - 1)
                {
                    diamondMode = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Reverts every Brick child's sprite and clears diamondMode on the last child; with no
    /// children the flag stays set.
    /// </summary>
    public void DiamondModeDeActive()
    {
        if (diamondMode)
        {
            for (int i = 0; i < tran.childCount; i++)
            {
                if (tran.GetChild(i).gameObject.GetComponent<Brick>() != null)
                {

                    tran.GetChild(i).gameObject.GetComponent<Brick>().RevertSprite();

                }

                if (i == tran.childCount - 1)
                {
                    diamondMode = false;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Mirrors ballPowerActive: non-stock bricks lose isTrigger, balls get ballbackup back and lose
    /// their first child. With no bricks the loop never runs and ballPowerMode stays true, so
    /// Update tries again every frame.
    /// </summary>
    public void ballPowerDeActive()
    {
        if (ballPowerMode)
        {
            for (int i = 0; i < tran.childCount; i++)
            {
                if (tran.GetChild(i).gameObject.GetComponent<Brick>() != null)
                {
                    if (!tran.GetChild(i).gameObject.GetComponent<Brick>().isStock)
                    {
                        tran.GetChild(i).gameObject.GetComponent<Brick>().isTrigger = false;
                    }

                }

                if (i == tran.childCount - 1)
                {
                    if (GameMaster.Instance.balls.Count > 0)
                    {
                        foreach (GameObject ball in GameMaster.Instance.balls)
                        {
                            ball.GetComponent<SpriteRenderer>().sprite = ballbackup;
                            if (ball.transform.childCount > 0)
                            {
                                DestroyObject(ball.transform.GetChild(0).gameObject);
                            }
                            
                        }
                    }
                    ballPowerMode = false;
                    break;
                }
            }
        }
    }
}
