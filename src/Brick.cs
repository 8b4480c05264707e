/*
 * Handles one brick that a ball or a shot can break. Non-trigger bricks react through physics
 * collisions. Trigger bricks keep their collider off and instead run three horizontal linecasts
 * across their sprite each frame. A normal hit marks the brick, lowers the level's numberBrick
 * count in ReadDataLv4 and sets canGenBrick when it reaches zero. A ball hit may also spawn an
 * item, chosen by a 0–100 roll against GameMaster thresholds. The hit then adds score, plays a
 * sound, and either swaps to imgReplace and allows another hit after 0.02 s, or fades the brick
 * out and destroys it. Stock bricks count hits down from numberHitBreakStock instead, and a
 * diamond brick breaks a stock brick at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Brick : MonoBehaviour {

    public int score = 100;

    Collider2D coli;
    public Sprite imgReplace;
    public Sprite StockBreaker;

    /// <summary>
    /// When true, neither balls nor shots affect this brick at all.
    /// </summary>
    public bool disableColliion = false;
    /// <summary>
    /// Stock bricks need many hits, counted in numberHitBreakStock, and skip the single-hit
    /// bookkeeping.
    /// </summary>
    public bool isStock = false;
    /// <summary>
    /// Trigger mode: the collider is kept disabled and hits are found by linecasts in Update
    /// instead.
    /// </summary>
    public bool isTrigger;

    /// <summary>
    /// Set when the brick has registered a hit; it blocks further hits until revertHit clears it or
    /// the brick is destroyed.
    /// </summary>
    private bool haveHit = false;
    ReadDataLv4 data;
    public GameObject[] items;
    public bool isDiamond = false;
    bool scoreplus = true;
    bool bootitems = true;
    Sprite backupSprite;
    SpriteRenderer sp;
    Vector2 boundSize;
    /// <summary>
    /// Remaining hits for a stock brick; power mode removes two per hit, so 16 takes 8 hits instead
    /// of 16.
    /// </summary>
    private int numberHitBreakStock = 16;
    private int numberHitBreakStockChangeSprite = 10;

    /// <summary>
    /// Bonus added on top of score in Start: by default 100 + 15000 = 15100 per hit while the brick
    /// is a diamond.
    /// </summary>
    public int scoreDiamond = 15000;

    public LayerMask ballLayer;
    Vector2 LeftBottom;
    Vector2 LeftMid;
    Vector2 LeftTop;
    Vector2 RightBottom;
    Vector2 RightMid;
    Vector2 RightTop;

    RaycastHit2D checkBottom;
    RaycastHit2D checkMid;
    RaycastHit2D checkTop;


    Transform tran;

    // Use this for initialization
    void Start () {
        scoreDiamond = score + scoreDiamond;
        coli = GetComponent<Collider2D>();
        sp = GetComponent<SpriteRenderer>();
        data = FindObjectOfType<ReadDataLv4>();

        // Level switches copied once: scoreplus allows score items and bootitems allows the other
        // item groups.
        scoreplus = data.scoreplus;
        bootitems = data.bootitems;

        if (sp)
        {
            backupSprite = sp.sprite;
            // Half extents of the sprite, used as offsets from the centre for the linecasts.
            boundSize.x = sp.bounds.size.x / 2;
            boundSize.y = sp.bounds.size.y / 2;
        }
        tran = transform;

        // The stock brick switches to the StockBreaker sprite once the remaining hits fall to
        // half: 16 / 2 = 8.
        numberHitBreakStockChangeSprite = Mathf.RoundToInt(numberHitBreakStock / 2);
    }
	
	// Update is called once per frame
	void Update () {

        if (isTrigger)
        {
            if (!haveHit)
            {
                TriggerHitLineCast();
            }
            // Keeps a trigger brick's collider off every frame so contact is found only by the
            // linecasts.
            if (coli.enabled)
            {
                coli.enabled = false;
            }
        }
        else
        {
            // A non-trigger brick's collider is switched back on unless the brick is already
            // breaking.
            if (!coli.enabled && !haveHit)
            {
                coli.enabled = true;
            }
        }
	}


    void TriggerHitLineCast()
    {
        // Three lines span the sprite width at its bottom, middle and top edges, tested only
        // against ballLayer.
        LeftBottom = new Vector2(tran.position.x - boundSize.x, tran.position.y - boundSize.y);
        LeftMid = new Vector2(tran.position.x - boundSize.x, tran.position.y);
        LeftTop = new Vector2(tran.position.x - boundSize.x, tran.position.y + boundSize.y);

        RightBottom = new Vector2(tran.position.x + boundSize.x, tran.position.y - boundSize.y);
        RightMid = new Vector2(tran.position.x + boundSize.x, tran.position.y);
        RightTop = new Vector2(tran.position.x + boundSize.x, tran.position.y + boundSize.y);



        checkBottom = Physics2D.Linecast(LeftBottom, RightBottom, ballLayer);
        checkMid = Physics2D.Linecast(LeftMid, RightMid, ballLayer);
        checkTop = Physics2D.Linecast(LeftTop, RightTop, ballLayer);

        if (checkBottom || checkMid || checkTop)
        {
            // The bottom line wins if several lines hit, then the middle, then the top.
            RaycastHit2D temp = checkBottom;
            if (checkBottom)
            {
                temp = checkBottom;
            }
            else if (checkMid)
            {
                temp = checkMid;
            }
            else if (checkTop)
            {
                temp = checkTop;
            }

            if (!haveHit)
            {
                TriggerHit(temp.collider);
            }
        }
    }

    void TriggerHit(Collider2D col)
    {
        if (col.CompareTag("Ball"))
        {
            if (!disableColliion)
            {
                if (!haveHit)
                {
                    if (!isStock)
                    {
                        haveHit = true;
                        coli.enabled = false;
                        // The counter never goes below zero; the hit that brings it to exactly
                        // zero sets canGenBrick.
                        if (data.numberBrick > 0)
                        {
                            data.numberBrick--;
                            if (data.numberBrick == 0)
                            {
                                if (!data.canGenBrick)
                                {
                                    data.canGenBrick = true;
                                }
                            }
                        }
                        // Roll 0..100 inclusive. The bands are checked in order: below
                        // percentGetItemsScore gives items 0–9, below percentGetItems gives 10–13,
                        // below percentGetItemsPlus gives 14–23, and below percentGetItemsAddLife
                        // gives item 24. Each band also needs the array to be long enough. For
                        // example, with thresholds 10 and 20, a roll of 15 gives one of items
                        // 10–13.
                        int rd = random();
                        if (rd < GameMaster.Instance.percentGetItemsScore && items.Length > 10 && scoreplus)
                        {
                            Instantiate(items[Random.Range(0, 10)], transform.position, Quaternion.identity);
                        }
                        else if (GameMaster.Instance.percentGetItemsScore <= rd && rd < GameMaster.Instance.percentGetItems
                            && items.Length > 14 && bootitems)
                        {
                            Instantiate(items[Random.Range(10, 14)], transform.position, Quaternion.identity);
                        }
                        else if (GameMaster.Instance.percentGetItems <= rd && rd < GameMaster.Instance.percentGetItemsPlus
                            && items.Length >= 24 && bootitems)
                        {
                            Instantiate(items[Random.Range(14, 24)], transform.position, Quaternion.identity);
                        }
                        else if (GameMaster.Instance.percentGetItemsPlus <= rd && rd < GameMaster.Instance.percentGetItemsAddLife
                            && items.Length >= 25 && bootitems)
                        {
                            Instantiate(items[24], transform.position, Quaternion.identity);
                        }
                    }

                    if (!isDiamond)
                    {
                        GameMaster.Instance.AddScore(score, transform.position);
                    }
                    else
                    {
                        GameMaster.Instance.AddScore(scoreDiamond, transform.position);
                    }


                    SoundManager.instance.PlaySound(SoundManager.instance.brickSound, SoundManager.instance.volumeSound);
                    // A brick with a replacement sprite takes an extra hit: it shows imgReplace,
                    // clears it so the next hit breaks the brick, and revertHit allows hits again
                    // after 0.02 s.
                    if (imgReplace)
                    {
                        if (sp)
                        {
                            sp.sprite = imgReplace;
                        }
                        backupSprite = imgReplace;
                        imgReplace = null;
                        StartCoroutine(revertHit());
                    }
                    else if(!isStock)
                    {
                        StartCoroutine(fadeBrickBreak());
                    }
                }
            }
        }
        else if (col.CompareTag("ballShoot")) 
        {
            if (!disableColliion)
            {
                if (!isStock)
                {
                    haveHit = true;
                    coli.enabled = false;
                    if (data.numberBrick > 0)
                    {
                        data.numberBrick--;
                        if (data.numberBrick == 0)
                        {
                            if (!data.canGenBrick)
                            {
                                data.canGenBrick = true;
                            }
                        }
                    }
                }

                if (!isDiamond)
                {
                    GameMaster.Instance.AddScore(score, transform.position);
                }
                else
                {
                    GameMaster.Instance.AddScore(scoreDiamond, transform.position);
                }


                SoundManager.instance.PlaySound(SoundManager.instance.brickSound, SoundManager.instance.volumeSound);
                if (imgReplace)
                {
                    if (sp)
                    {
                        sp.sprite = imgReplace;
                    }
                    backupSprite = imgReplace;
                    imgReplace = null;
                    StartCoroutine(revertHit());
                }
                else if (!isStock)
                {
                    StartCoroutine(fadeBrickBreak());
                }
            }
        }
        
    }

    /// <summary>
    /// Leaves diamond mode and shows the stored sprite again: the original one, or imgReplace once
    /// that has been applied.
    /// </summary>
    public void RevertSprite()
    {
        if (isDiamond)
        {
            if (sp)
            {
                sp.sprite = backupSprite;
            }
            isDiamond = false;
        }
    }

    /// <summary>
    /// Turns the brick into a diamond only if the level has a diamond sprite; backupSprite keeps
    /// the sprite to restore.
    /// </summary>
    public void DiamondSprite()
    {
        if (!isDiamond)
        {
            if (data.diamond != null)
            {
                if (sp)
                {
                    sp.sprite = data.diamond;
                }
                isDiamond = true;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Trigger bricks are handled by the linecasts in Update, so physics contacts are ignored.
        if (isTrigger)
        {
            return;
        }
        if (col.gameObject.tag == "Ball")
        {
            if (!disableColliion)
            {
                if (!haveHit)
                {
                    if (!isStock)
                    {
                        haveHit = true;
                        coli.enabled = false;
                        if (data.numberBrick > 0)
                        {
                            data.numberBrick--;
                            if (data.numberBrick == 0)
                            {
                                if (!data.canGenBrick)
                                {
                                    data.canGenBrick = true;
                                }
                            }
                        }
                        int rd = random();
                        if (rd < GameMaster.Instance.percentGetItemsScore && items.Length > 10 && scoreplus)
                        {
                            Instantiate(items[Random.Range(0, 10)], transform.position, Quaternion.identity);
                        }
                        else if (GameMaster.Instance.percentGetItemsScore <= rd && rd < GameMaster.Instance.percentGetItems && items.Length > 14 && bootitems)
                        {
                            Instantiate(items[Random.Range(10, 14)], transform.position, Quaternion.identity);
                        }
                        else if (GameMaster.Instance.percentGetItems <= rd && rd < GameMaster.Instance.percentGetItemsPlus && items.Length >= 24 && bootitems)
                        {
                            Instantiate(items[Random.Range(14, 24)], transform.position, Quaternion.identity);
                        }
                        else if (GameMaster.Instance.percentGetItemsPlus <= rd && rd < GameMaster.Instance.percentGetItemsAddLife && items.Length >= 25 && bootitems)
                        {
                            Instantiate(items[24], transform.position, Quaternion.identity);
                        }
                    }
                    else if (isStock && numberHitBreakStock > 0)
                    {
                        // Example: with 16 hits left, a normal hit leaves 15 and a power-mode hit
                        // leaves 14; the value is clamped at zero after that.
                        if (!data.ballPowerMode)
                        {
                            numberHitBreakStock--;
                        }
                        else
                        {
                            numberHitBreakStock -= 2;
                        }
                        

                        if (StockBreaker & numberHitBreakStock <= numberHitBreakStockChangeSprite)
                        {
                            sp.sprite = StockBreaker;
                        }

                        if (numberHitBreakStock < 0)
                        {
                            numberHitBreakStock = 0;
                        }

                        // A diamond stock brick breaks on this hit, without the ten-times bonus
                        // below.
                        if (isDiamond)
                        {
                            numberHitBreakStock = 0;
                        }

                        if(numberHitBreakStock == 0)
                        {
                            haveHit = true;
                            coli.enabled = false;

                            if (!isDiamond)
                            {
                                // Breaking a non-diamond stock brick pays ten times its score, on
                                // top of the per-hit score added after this block.
                                GameMaster.Instance.AddScore(10 * score, transform.position);
                            }

                            if (isStock)
                            {
                                StartCoroutine(fadeBrickBreak());
                            }
                        }
                    }

                    if (!isDiamond)
                    {
                        GameMaster.Instance.AddScore(score, transform.position);
                    }
                    else
                    {
                        GameMaster.Instance.AddScore(scoreDiamond, transform.position);
                    }


                    SoundManager.instance.PlaySound(SoundManager.instance.brickSound, SoundManager.instance.volumeSound);
                    if (imgReplace)
                    {
                        if (sp)
                        {
                            sp.sprite = imgReplace;
                        }
                        backupSprite = imgReplace;
                        // The collider was disabled above, so a non-trigger brick gets it back to
                        // be hit again; trigger bricks keep theirs off.
                        if (!isTrigger)
                        {
                            coli.enabled = true;
                        }
                        imgReplace = null;
                        StartCoroutine(revertHit());
                    }
                    else if (!isStock)
                    {
                        StartCoroutine(fadeBrickBreak());
                    }
                }
            }
        }
        else if(col.gameObject.tag == "ballShoot")
        {
            if (!disableColliion)
            {
                if (!haveHit)
                {
                    if (!isStock)
                    {
                        haveHit = true;
                        coli.enabled = false;
                        if (data.numberBrick > 0)
                        {
                            data.numberBrick--;
                            if (data.numberBrick == 0)
                            {
                                if (!data.canGenBrick)
                                {
                                    data.canGenBrick = true;
                                }
                            }
                        }
                    }

                    if (!isDiamond)
                    {
                        GameMaster.Instance.AddScore(score, transform.position);
                    }
                    else
                    {
                        GameMaster.Instance.AddScore(scoreDiamond, transform.position);
                    }


                    SoundManager.instance.PlaySound(SoundManager.instance.brickSound, SoundManager.instance.volumeSound);
                    if (imgReplace)
                    {
                        if (sp)
                        {
                            sp.sprite = imgReplace;
                        }
                        backupSprite = imgReplace;
                        if (!isTrigger)
                        {
                            coli.enabled = true;
                        }
                        imgReplace = null;
                        StartCoroutine(revertHit());
                    }
                    else if (!isStock)
                    {
                        StartCoroutine(fadeBrickBreak());
                    }
                }
            }
        }
    }

    IEnumerator revertHit()
    {
        // Short pause before haveHit is cleared, so one contact is not counted twice.
        var wait = new WaitForSeconds(0.02f);
        yield return wait;
        haveHit = false;
    }

    int random()
    {
        // The integer upper bound is exclusive, so this gives 0 to 100.
        return Random.Range(0, 101);
    }

    IEnumerator fadeBrickBreak()
    {
        // Alpha drops from 255 by 5 each frame, so the fade lasts 51 frames before the object is
        // destroyed.
        int alpha = 0xFF; 
        while (alpha > 0)
        {
            alpha -= 5;
            if (sp)
            {
                sp.color = new Color32(0xFF, 0xFF, 0xFF, (byte)alpha);
            }
            yield return null;
        }
        DestroyObject(gameObject);
    }
}
