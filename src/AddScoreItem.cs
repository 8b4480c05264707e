/*
 * Drives a pickup item whose effect is chosen by its type string. Each frame Update casts a short
 * line from the item's center down to its lower edge against layerLine. A hit calls ActiveEvent,
 * which plays a sound, applies the effect through GameMaster or ReadDataLv4, restarts the matching
 * slot in ReadDataLv4.timeDurations and destroys the item. Start must run first, because it caches
 * the sprite, the transform, the half-size and, depending on type, the GameMaster and ReadDataLv4
 * references that ActiveEvent reads. Items that leave the main camera's view are destroyed with no
 * effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddScoreItem : MonoBehaviour
{
    /// <summary>
    /// Points passed to GameMaster.AddScore for the "score" type; zero or negative values play the
    /// bad-item sound instead of the normal one.
    /// </summary>
    public int score;
    private GameMaster gm;
    public string type;
    ReadDataLv4 data;
    /// <summary>
    /// Latches after the first trigger, so the effect runs once even if the linecast keeps hitting
    /// on later frames before the destroy takes effect.
    /// </summary>
    bool hasHit = false;
    public float forceShoot = 300;
    /// <summary>
    /// Layers the downward linecast in Update tests against to decide the item has been caught.
    /// </summary>
    public LayerMask layerLine;
    Transform tran;
    Vector2 posCheck;
    bool check = false;
    SpriteRenderer sp;
    /// <summary>
    /// Half the sprite's world-space width and height; it stays zero when there is no
    /// SpriteRenderer.
    /// </summary>
    Vector2 boundSize;

	// Use this for initialization
	void Start ()
    {
        // Lowercasing here lets the exact-match cases in ActiveEvent accept mixed-case type names
        // entered in the inspector.
        type = type.ToLower();
        if (type.Contains("score") ||
            type.Contains("2x") || type.Contains("4x") || type.Contains("6x") || type.Contains("8x"))
        {
            gm = GameMaster.Instance;
        }
        // Any type that writes to timeDurations or calls ReadDataLv4 needs data, so it is looked
        // up here once.
        if (type.Contains("diamond") || type.Contains("shoot") || type.Contains("stock") || type.Contains("ballpower") || type.Contains("ballsplite") ||
            type.Contains("2x") || type.Contains("4x") || type.Contains("6x") || type.Contains("8x") ||
            type.Contains("reducesspeed") || type.Contains("increasesspeed") || type.Contains("expands") || type.Contains("shrinks") || type.Contains("sticks"))
        {
            data = FindObjectOfType<ReadDataLv4>();
        }
        sp = GetComponent<SpriteRenderer>();
        tran = transform;
        if(sp)
        {
            // Only the vertical half-size is used, to place the bottom end of the linecast.
            boundSize.x = sp.bounds.size.x / 2;
            boundSize.y = sp.bounds.size.y / 2;
        }
	}

    // Update is called once per frame
    void Update()
    {

        if (tran)
        {
            // The check point sits directly below the center at the sprite's lower edge, for
            // example 0.25 units down for a sprite 0.5 units tall.
            posCheck = new Vector2(tran.position.x, tran.position.y - boundSize.y);
        }
        // The line runs from the center to the lower edge, so a hit means something on layerLine
        // overlaps the bottom half of the item.
        check = Physics2D.Linecast(tran.position, posCheck, layerLine);
        if(check)
        {
            ActiveEvent();
        }
        // Leaving the view removes the item without calling ActiveEvent, so no effect is applied.
        if (!sp.IsVisibleFrom(Camera.main))
        {
            DestroyObject(gameObject);
        }
    }
    void ActiveEvent()
    {
        if (!hasHit)
        {
            hasHit = true;
            // Each case plays its sound, applies its effect, and writes data.timeDuration into its
            // own timeDurations slot.
            switch (type.ToLower())
            {
                case "score":
                    if (score > 0)
                    {
                        SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    }
                    else
                    {
                        SoundManager.instance.PlaySound(SoundManager.instance.itemBadSound, SoundManager.instance.volumeSound);
                    }
                    gm.AddScore(score,transform.position);
                    break;
                case "2x":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    // A multiplier is ignored while an equal or higher one is active; with x4 on,
                    // a "2x" pickup only plays the sound, but an "8x" pickup still turns x8 on
                    // without clearing x4.
                    if (!gm.x2 && !gm.x4 && !gm.x6 && !gm.x8)
                    {
                        gm.x2 = true;
                        data.timeDurations[7] = data.timeDuration;
                        if (data.x2)
                        {
                            data.x2.color = Color.cyan;
                        }
                    }
                    break;
                case "4x":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    if (!gm.x8 && !gm.x6 && !gm.x4)
                    {
                        gm.x4 = true;
                        data.timeDurations[6] = data.timeDuration;
                        if (data.x4)
                        {
                            data.x4.color = Color.cyan;
                        }
                    }
                    break;
                case "6x":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    if (!gm.x8 && !gm.x6)
                    {
                        gm.x6 = true;
                        data.timeDurations[5] = data.timeDuration;
                        if (data.x6)
                        {
                            data.x6.color = Color.cyan;
                        }
                    }
                    break;
                case "8x":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    if (!gm.x8)
                    {
                        gm.x8 = true;
                        data.timeDurations[4] = data.timeDuration;
                        if (data.x8)
                        {
                            data.x8.color = Color.cyan;
                        }
                    }
                    break;
                case "diamond":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    if (data != null)
                    {
                        data.DiamondModeActive();
                        data.timeDurations[8] = data.timeDuration;
                    }
                    break;
                case "ballsplite":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    // Every existing ball yields two clones 0.4 units to its left and right, so 1
                    // ball becomes 3 and 3 become 9.
                    if (GameMaster.Instance.balls.Count > 0)
                    {
                        // Clones go to data.ballClones rather than straight into balls; otherwise
                        // Count would grow while looping and the new clones would be split as
                        // well.
                        for (int i = 0; i < GameMaster.Instance.balls.Count; i++)
                        {
                           
                            GameObject go = Instantiate(GameMaster.Instance.balls[i], GameMaster.Instance.balls[i].transform.position - 0.4f * Vector3.right, Quaternion.identity);
                            GameObject go2 = Instantiate(GameMaster.Instance.balls[i], GameMaster.Instance.balls[i].transform.position + 0.4f * Vector3.right, Quaternion.identity);
                            go.tag = "Ball";
                            go2.tag = "Ball";
                            if (GameMaster.Instance.balls[i].GetComponent<Ball>().ballInPlay)
                            {
                                // Clones of a moving ball leave mostly upward, tilted left and
                                // right, at that ball's current speed.
                                go.GetComponent<Rigidbody2D>().velocity = new Vector2(-1, 5).normalized * GameMaster.Instance.balls[i].GetComponent<Ball>().currentSpeed;
                                go2.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 5).normalized * GameMaster.Instance.balls[i].GetComponent<Ball>().currentSpeed;
                            }
                            else
                            {
                                // A ball not yet in play is attached to its parent, so its clones
                                // take the same parent and scale and move with it.
                                go.transform.SetParent(GameMaster.Instance.balls[i].transform.parent);
                                go.transform.localScale = GameMaster.Instance.balls[i].transform.localScale;
                                go2.transform.SetParent(GameMaster.Instance.balls[i].transform.parent);
                                go2.transform.localScale = GameMaster.Instance.balls[i].transform.localScale;

                            }
                           

                            data.ballClones.Add(go);
                            data.ballClones.Add(go2);
                        }
                        foreach(GameObject b in data.ballClones)
                        {
                            GameMaster.Instance.balls.Add(b);
                        }
                        data.ballClones.Clear();
                        // The split timer is set only when it is zero, so extra pickups while it
                        // runs do not extend it.
                        if(data.timeDurations[3] ==0)
                        {
                            data.timeDurations[3] = data.timeDuration;
                        }

                    }
                    break;
                case "shoot":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    if (data.shoot)
                    {
                        // Shooters start only on the first activation; later pickups just refresh
                        // the timer below.
                        if(!data.shoot.activeSelf)
                        {
                            data.shoot.SetActive(true);
                            foreach (ShootLv4 shootLv4 in data.shoot.GetComponentsInChildren<ShootLv4>())
                            {
                                shootLv4.StartShoot();
                            }
                        }
                        data.timeDurations[2] = data.timeDuration;
                    }
                    break;
                case "stock":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    if (data.stock)
                    {
                        data.stock.SetActive(true);
                        data.timeDurations[1] = data.timeDuration;
                    }
                    break;
                case "ballpower":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    if (data != null)
                    {
                        data.ballPowerActive();
                        data.timeDurations[0] = data.timeDuration;
                    }
                    break;
                case "reducesspeed":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    if (data != null)
                    {
                        data.ReduceSpeed();
                        data.timeDurations[10] = data.timeDuration;
                    }
                    break;
                case "increasesspeed":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemBadSound, SoundManager.instance.volumeSound);
                    if (data != null)
                    {
                        data.IncreaseSpeed();
                        data.timeDurations[9] = data.timeDuration;
                    }
                    break;
                case "expands":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    if (data != null)
                    {
                        data.Expand();
                        data.timeDurations[11] = data.timeDuration;
                    }
                    break;
                case "shrinks":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemBadSound, SoundManager.instance.volumeSound);
                    if (data != null)
                    {
                        data.Shrinks();
                        data.timeDurations[12] = data.timeDuration;
                    }
                    break;
                case "sticks":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    if (data != null)
                    {
                        data.Sticks();
                        data.timeDurations[13] = data.timeDuration;
                    }
                    break;
                case "extralife":
                    SoundManager.instance.PlaySound(SoundManager.instance.itemSound, SoundManager.instance.volumeSound);
                    GameMaster.Instance.live++;
                    if(GameMaster.Instance.liveText)
                    {
                        GameMaster.Instance.liveText.text = "Life: " + GameMaster.Instance.live;
                    }
                    break;
                default:
                    break;
            }
            Destroy(gameObject);
        }
    }
}
