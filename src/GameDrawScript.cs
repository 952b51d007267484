/*
 * Runs the draw-line matching round. On the first round, GameStart loads the category's sprites
 * and audio clips from Resources; each round it deals a random sprite and clip to every
 * source/target pair and places them at pooled positions. Each successful match calls GameFinish,
 * and once every pair is matched ResetGame sets the dealt items aside, refills the pools when they
 * run low and, through WaitNextLevel, starts the next round via GameManagerScript while fewer than
 * five rounds are done. Sprites and clips move in step through pooled, used and temp lists that
 * must keep the same length and order, because one random index picks both.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameDrawScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach this instance; only the last one awakened is kept.
    /// </summary>
    public static GameDrawScript current;

    /// <summary>
    /// Sprites cycle pooled, then used (dealt this round), then temp (dealt in earlier rounds),
    /// then back to pooled; the three audio lists below mirror them index for index.
    /// </summary>
    public List<Sprite> pooledSprites;
    public List<Sprite> usedSprites;
    public List<Sprite> tempSprites;
    public List<GameObject> sourceSprites;
    public List<GameObject> targetSprites;

    public List<AudioClip> audioPooled;
    public List<AudioClip> audioUsed;
    public List<AudioClip> audioTemp;

    /// <summary>
    /// Index drawn by GetPooledObject and reused by GetPooledAudio, so a sprite and its clip come
    /// from the same position.
    /// </summary>
    public int randSprites;
    /// <summary>
    /// Number of pairs matched this round; the round ends when it reaches sourceSprites.Count.
    /// </summary>
    public int isAllFix = 0;
    public int AdCounter;
    public bool isFirstLoad;
    int selectLevel;

    public GameObject Hand;
    public ParticleSystem mainDGPS;
    public ParticleSystem objPS;
    public HandMove handmove;


    void Awake()
    {
        current = this;
    }

    void OnEnable()
    {
  
    }

    //Game Start
    public void GameStart()
    {
        mainDGPS.Stop();

       




        if (isFirstLoad)
        {




            //Sprites
            if (GameManagerScript.GM.levelState == 0)
            {
                // levelState picks the Resources folder; sprites and clips come from the same
                // folder and must line up in the same order for the pairing by index to hold.
                pooledSprites = Resources.LoadAll("ABC", typeof(Sprite)).Cast<Sprite>().ToList();

                //Audio
                audioPooled = Resources.LoadAll("ABC", typeof(AudioClip)).Cast<AudioClip>().ToList();



            }
            else if (GameManagerScript.GM.levelState == 1)
            {
                pooledSprites = Resources.LoadAll("FOOD", typeof(Sprite)).Cast<Sprite>().ToList();

                audioPooled = Resources.LoadAll("FOOD", typeof(AudioClip)).Cast<AudioClip>().ToList();

            }
            else if (GameManagerScript.GM.levelState == 2)
            {
                pooledSprites = Resources.LoadAll("NUMBER", typeof(Sprite)).Cast<Sprite>().ToList();

                audioPooled = Resources.LoadAll("NUMBER", typeof(AudioClip)).Cast<AudioClip>().ToList();

            }
            else if (GameManagerScript.GM.levelState == 3)
            {
                pooledSprites = Resources.LoadAll("ANIMAL", typeof(Sprite)).Cast<Sprite>().ToList();

                audioPooled = Resources.LoadAll("ANIMAL", typeof(AudioClip)).Cast<AudioClip>().ToList();
            }

            isFirstLoad = false;
        }


      
        
       

       
       

        // Pairs are matched by index: sourceSprites[i] and targetSprites[i] get the same sprite
        // and the same clip.
        for (int i=0;i<sourceSprites.Count;i++)
        {
           
            sourceSprites[i].SetActive(true);
            targetSprites[i].SetActive(true);

            //Sprite
            GetPooledObject();
            // Must run after GetPooledObject, which sets randSprites; both drawn items are read
            // back from the used lists rather than from the return values.
            GetPooledAudio();

            // GetTempReset empties usedSprites between rounds, so index i is the item drawn in
            // this iteration; for example the third slot reads usedSprites[2].
            sourceSprites[i].GetComponent<SpriteRenderer>().sprite = usedSprites[i];
            targetSprites[i].GetComponent<SpriteRenderer>().sprite = usedSprites[i];

            //Audio
            sourceSprites[i].GetComponentInChildren<AudioSource>().clip = audioUsed[i];
            targetSprites[i].GetComponentInChildren<AudioSource>().clip = audioUsed[i];
           


            sourceSprites[i].GetComponent<SourceScript>().SetSourceObject();
            targetSprites[i].GetComponent<TargetScript>().SetTargetObject();

            sourceSprites[i].GetComponent<AnimatedObject>().StartAnim();
            targetSprites[i].GetComponent<AnimatedObject>().StartAnim();

            // The tutorial hand is shown only the first time ever, because the key persists in
            // PlayerPrefs.
            if (!PlayerPrefs.HasKey("handAnim"))
            {
                Hand.SetActive(true);
                PlayerPrefs.SetInt("handAnim",1);
            }
            

        }


        



        


    }



    //Get Sprites
    public Sprite GetPooledObject()
    {
        if(pooledSprites.Count == 0)
        {
            return null;
        }
        // Draws without replacement: with 4 sprites left, an index from 0 to 3 is picked, that
        // sprite moves to usedSprites and 3 remain.
        randSprites = Random.Range(0, pooledSprites.Count);
        Sprite returnObj = pooledSprites[randSprites];
        pooledSprites.Remove(returnObj);
        usedSprites.Add(returnObj);

        return returnObj;
    }

    //Get Audio
    public AudioClip GetPooledAudio()
    {
        if (audioPooled.Count == 0)
        {
            return null;
        }
        // Uses the sprite's index instead of a fresh random one, which pairs the clip with its
        // sprite only while audioPooled holds the clips in the same count and order as
        // pooledSprites.
        AudioClip returnObj = audioPooled[randSprites];
        audioPooled.Remove(returnObj);
        audioUsed.Add(returnObj);

        return returnObj;
    }








    //For Reset All Images for All Stages
    public void GetReset()
    {
        // The count is read once because the loop shrinks tempSprites; every sprite and clip from
        // earlier rounds goes back to the pools.
        int count = tempSprites.Count;
        for (int i=0;i< count; i++)
        {
            Sprite returnT = tempSprites.FirstOrDefault();
            tempSprites.Remove(returnT);
            pooledSprites.Add(returnT);

            AudioClip returnA = audioTemp.FirstOrDefault();
            audioTemp.Remove(returnA);
            audioPooled.Add(returnA);
        }
    }


    //For Reset Temp Images for One Stages
    public void GetTempReset()
    {
        // Moves this round's dealt items to the temp lists, so the next round cannot deal them
        // again until GetReset runs.
        int count = usedSprites.Count;
        for (int i=0;i< count; i++)
        {
            Sprite returnT = usedSprites.FirstOrDefault();
            usedSprites.Remove(returnT);
            tempSprites.Add(returnT);

            AudioClip returnA = audioUsed.FirstOrDefault();
            audioUsed.Remove(returnA);
            audioTemp.Add(returnA);
        }
    }
    //FO Drawline Game
    //Level Fix
    public void GameFinish()
    {

        // Called once per completed match; plays the match effect and counts the pair.
        objPS.Play();
        //Level Fix

        isAllFix += 1;

        if (isAllFix == sourceSprites.Count)
        {
            AudioManager.current.LevelCompleteSound();
            // ResetGame runs 3 seconds later, while the completion effect plays.
            Invoke("ResetGame", 3f);
            mainDGPS.Play();
        }
    }
    //Reset Game
    public void ResetGame()
    {
        //Reset
        for (int i=0;i<sourceSprites.Count;i++)
        {
            sourceSprites[i].SetActive(false);
            targetSprites[i].SetActive(false);
        }

        GetTempReset();

        // When three or fewer unseen sprites remain, every sprite and clip dealt so far is
        // returned, so the next round still has items to deal.
        if(pooledSprites.Count <= 3)
        {
            GetReset();
        }
        TargetPooledObject.current.GetTargetReset();
        SourcePooledObject.current.GetSourceReset();
        
        // The coroutine runs up to its first wait right away, and LevelCounter is raised below
        // before that wait ends, so the round check inside sees the new count.
        StartCoroutine("WaitNextLevel");
        AdCounter += 1;
        //Level Counter
        GameManagerScript.GM.LevelCounter += 1;
    }

    IEnumerator WaitNextLevel()
    {

        if (AdCounter == 6)
        {
            AdCounter = 0;
        }

        for (int i=0;i<sourceSprites.Count;i++)
        {
            sourceSprites[i].GetComponentInChildren<DrawLine>().ResetLine();
            targetSprites[i].GetComponentInChildren<DrawLine>().ResetLine();
        }


        mainDGPS.Stop();


        // After the half-second pause, the round count decides: below 5 the next round starts; at
        // 5 the LevelCounter setter has already started the game-over sequence.
        yield return new WaitForSeconds(0.5f);
        isAllFix = 0;
        //Next Level
        if (GameManagerScript.GM.LevelCounter < 5)
        {
            GameManagerScript.GM.worldState = 0;

            // With rounds already won, selectLevelButton leaves isFirstLoad as it is, so the next
            // round draws from what is left in the pools.
            GameManagerScript.GM.selectLevelButton(GameManagerScript.GM.levelState);
        }




    }


    //Reload game
    public void ReLoadDataGame()
    {

        //Stop sound
        AudioManager.current.stopSound();

   
        mainDGPS.Stop();
        // Drops any pending ResetGame and WaitNextLevel, so an interrupted round cannot go on to
        // start another.
        CancelInvoke();
        StopAllCoroutines();
      
        

        //Get Data All Images
        GetTempReset();
        // Together these two calls move every dealt sprite and clip back to the pools.
        GetReset();


        // Then the sprite pool is emptied, so the next first-round GameStart fills it fresh from
        // Resources.
        int count = pooledSprites.Count;
        for (int i = 0; i < count; i++)
        {
            Sprite returnT = pooledSprites.FirstOrDefault();
            pooledSprites.Remove(returnT);
        }



        //Reset Var
        isAllFix = 0;

        //Reset
        for (int i = 0; i < sourceSprites.Count; i++)
        {
            sourceSprites[i].SetActive(false);
            targetSprites[i].SetActive(false);
        }

        TargetPooledObject.current.GetTargetReset();
        SourcePooledObject.current.GetSourceReset();

        for (int i=0;i<sourceSprites.Count;i++)
        {
            sourceSprites[i].GetComponentInChildren<DrawLine>().ResetLine();
            targetSprites[i].GetComponentInChildren<DrawLine>().ResetLine();
            sourceSprites[i].GetComponent<AnimatedObject>().StopAnim();
            targetSprites[i].GetComponent<AnimatedObject>().StopAnim();

        }
        


       

        



    }

    public void helpButton()
    {
        // Counts source slots whose child Collider2D is still enabled.
        int Active = 0;
        for (int i = 0; i < sourceSprites.Count; i++)
        {
            if (sourceSprites[i].GetComponentInChildren<Collider2D>().enabled)
            {
                Active++;
            }
        }
        if (Active > 0)
        {
            // The hand demonstrates the first such pair, pointing from its source to its target.
            for (int i = 0; i < sourceSprites.Count; i++)
            {
                if (sourceSprites[i].GetComponentInChildren<Collider2D>().enabled)
                {
                    handmove.sourceObj = sourceSprites[i];
                    handmove.targetObj = targetSprites[i];
                    break;
                }
            }
            Hand.SetActive(true);
        }
        else
        {
            Hand.SetActive(false);
            // With no enabled colliders left, the hand is hidden and its endpoints cleared.
            handmove.targetObj = handmove.sourceObj=null ;
        }
    }


   
}
