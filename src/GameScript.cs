/*
 * Runs one round of a matching level. On the first call, GameStart loads sprites and clips from a
 * Resources folder picked by GameManagerScript.GM.levelState, then gives each
 * RealSprites/ShadowSprites slot a random sprite and clip and a pooled position. Each correct drop
 * calls GameFinish, and when every slot is done ResetGame sends the train off, recycles the used
 * items, and WaitNextLevel starts the next level. ReLoadDataGame cancels all pending work and
 * empties the pools.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class GameScript : MonoBehaviour
{

    public static GameScript current;
   
    /// <summary>
    /// Sprites move pooled to used (GetPooledObject), used to temp (GetTempReset), and temp back to
    /// pooled (GetReset). The three clip lists move in step with the sprite lists.
    /// </summary>
    public List<Sprite> pooledSprites;
    public List<Sprite> usedSprites;
    public List<Sprite> tempSprites;

    public List<GameObject> RealSprites;
    public List<GameObject> ShadowSprites;

    public List<AudioClip> audioPooled;
    public List<AudioClip> audioUsed;
    public List<AudioClip> audioTemp;

    /// <summary>
    /// Drawn by GetPooledObject and reused by GetPooledAudio, so a clip stays paired with its
    /// sprite only if both pooled lists line up by index.
    /// </summary>
    public int randSprites;
    /// <summary>
    /// Counts the slots matched this round. GameFinish compares it with RealSprites.Count.
    /// </summary>
    public int isAllFix;
    public bool isFirstTime;
    public int AdCounter;
    int selectLevel;

    public ParticleSystem mainPS;

    public GameObject Hand; 
    public HandMove handmove;
    void Awake()
    {
       
        current = this;

    }
    void OnEnable()
    {
       
       
    }
    public void GameStart()
    {
        
        //select level prefebs to load in game

        mainPS.Stop();
        // Loading happens only while isFirstTime is true. A levelState outside 0 to 3 leaves the
        // pools as they were.
        if (isFirstTime)
        {
            if (GameManagerScript.GM.levelState == 0)
            {
                pooledSprites = Resources.LoadAll("ABC", typeof(Sprite)).Cast<Sprite>().ToList();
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
            
            isFirstTime=false;
        }
      
        for (int i = 0; i < RealSprites.Count; i++)
        {
            RealSprites[i].SetActive(true);
            ShadowSprites[i].SetActive(true);
           
           
            // The return values are ignored because each draw is appended to usedSprites and
            // audioUsed, which are then read at index i. This requires those lists to be empty
            // when the loop starts.
            GetPooledObject();
            GetPooledAudio();

            RealSprites[i].GetComponent<SpriteRenderer>().sprite = usedSprites[i];
            ShadowSprites[i].GetComponent<SpriteRenderer>().sprite = usedSprites[i];


            RealSprites[i].GetComponent<AudioSource>().clip = audioUsed[i];

            // Each real and shadow object moves to a random anchor taken from its own pooler.
            RealSprites[i].GetComponent<PickupNRelease>().SetRealObject();
            ShadowSprites[i].GetComponent<GenerateRandPos>().SetShadowObject();
            RealSprites[i].GetComponent<AnimatedObject>().StartAnim();
            ShadowSprites[i].GetComponent<AnimatedObject>().StartAnim();


      }
      TrainMove.instance.StartMoveTrain();
      // Touch is enabled after 5 seconds, the same duration as the train's entrance tween in
      // TrainMove.
      Invoke("TouchEnable",5f);
    }
   
    public void TouchEnable()
     {
            // The hand hint shows automatically only once; the "handAnim" key then suppresses it.
            if(!PlayerPrefs.HasKey("handAnim"))
             {
                Hand.SetActive(true);
                PlayerPrefs.SetInt("handAnim",1);
             }
            for (int i = 0; i < RealSprites.Count; i++)
            {
            RealSprites[i].GetComponent<Collider2D>().enabled = true;
            }
     }
    public Sprite GetPooledObject()
    {
        // On an empty pool it returns null and leaves randSprites unchanged.
        if (pooledSprites.Count == 0)
        {
            return null;
        }

        randSprites = Random.Range(0, pooledSprites.Count);
        Sprite sprite = pooledSprites[randSprites];
        pooledSprites.Remove(sprite);
        usedSprites.Add(sprite);

        return sprite;

    }
    public AudioClip GetPooledAudio()
    {
        if (audioPooled.Count == 0)
        {
            return null;
        }

        // Reuses randSprites from the preceding GetPooledObject call instead of drawing its own,
        // so it must follow that call to keep the sprite and clip paired.
        AudioClip clip = audioPooled[randSprites];
        audioPooled.Remove(clip);
        audioUsed.Add(clip);

        return clip;

    }
    public void GetReset()
    {
       
        // The count is captured first because tempSprites shrinks inside the loop. FirstOrDefault
        // plus Remove moves items from the front, so temp [a,b,c] is appended to pooled as a, b,
        // c.
        int tempSpritesCount = tempSprites.Count;

        for (int i = 0; i < tempSpritesCount; i++)
        {
            Sprite item = tempSprites.FirstOrDefault();
            tempSprites.Remove(item);
            pooledSprites.Add(item);

            AudioClip clip = audioTemp.FirstOrDefault();
            audioTemp.Remove(clip);
            audioPooled.Add(clip);
        }

    }
    public void GetTempReset()
    {
        int usedSpritesCount = usedSprites.Count;

        for (int i = 0; i < usedSpritesCount; i++)
        {
            Sprite item = usedSprites.FirstOrDefault();
            usedSprites.Remove(item);
            tempSprites.Add(item);

            AudioClip clip = audioUsed.FirstOrDefault();
            audioUsed.Remove(clip);
            audioTemp.Add(clip);
        }
    }
    public void GameFinish()
    {
        isAllFix++;
        // With four slots, the fourth successful drop triggers the level-complete sound and a
        // ResetGame one second later.
        if (isAllFix == RealSprites.Count)
        {
            
            AudioManager.current.LevelCompleteSound();
            Invoke("ResetGame",1f);
         
        }
    }
    public void ResetGame()
    {
        TrainMove.instance.MoveTrain();
        mainPS.Play();
      
        for (int i = 0; i < RealSprites.Count; i++)
        {
            RealSprites[i].SetActive(false);
            ShadowSprites[i].SetActive(false);
        }

       GetTempReset();
       // Used items sit in temp and return only once 3 or fewer remain pooled. With 12 items and
       // four slots, pooled goes 8, 4, 0, and after the third round all 12 come back, so recent
       // sprites are held out for a while.
       if (pooledSprites.Count <= 3)
       {
           GetReset();
       }

       ShadowNewObjectPooler.current.GetShadowReset();
       RealNewObjectPooler.current.GetRealReset();
       // AdCounter wraps back to 0 at 6 inside WaitNextLevel.
       AdCounter++;
       GameManagerScript.GM.LevelCounter++;
       StartCoroutine("WaitNextLevel");

    }
  
    IEnumerator WaitNextLevel()
    {
       
        if(AdCounter==6)
        {
            AdCounter=0;
        }
        
        // After 5 seconds the match count clears. The next level starts only while LevelCounter is
        // below 5, by setting worldState to 1 and reselecting the current levelState.
        yield return new WaitForSeconds(5);
        isAllFix=0;
        if(GameManagerScript.GM.LevelCounter<5)
        {
           GameManagerScript.GM.worldState=1;
           GameManagerScript.GM.selectLevelButton(GameManagerScript.GM.levelState);
        }
       
      
    }

    public void ReLoadDataGame()
    {
        

        // Sound, particles, pending Invoke calls (TouchEnable, ResetGame) and coroutines
        // (WaitNextLevel) stop before any list changes, so nothing fires in the middle of the
        // reset.
        AudioManager.current.stopSound();
        mainPS.Stop();
        CancelInvoke ();
        StopAllCoroutines();
        TrainMove.instance.TrainStartPos();
        // GetTempReset then GetReset moves every drawn sprite back to pooled, and the loop below
        // then empties pooledSprites.
        GetTempReset();
        GetReset();
        int pooledSpritesCount = pooledSprites.Count;
        for (int i = 0; i < pooledSpritesCount; i++)
        {
            Sprite item = pooledSprites.FirstOrDefault();
            pooledSprites.Remove(item);
        }
        isAllFix=0;
       
            for (int i = 0; i < RealSprites.Count; i++)
            {
                RealSprites[i].GetComponent<Collider2D>().enabled=false;
               
                RealSprites[i].SetActive(false);
                ShadowSprites[i].SetActive(false);
                RealSprites[i].GetComponent<AnimatedObject>().StopAnim();
                ShadowSprites[i].GetComponent<AnimatedObject>().StopAnim();

            }
         ShadowNewObjectPooler.current.GetShadowReset();
         RealNewObjectPooler.current.GetRealReset();



    }

    public void helpButton()
    {
        int count=0;
       // A slot whose collider is still enabled has not been matched yet, because a successful
       // drop disables it.
       for(int i = 0; i<RealSprites.Count; i++)
      {
           if(RealSprites[i].GetComponent<Collider2D>().enabled)
           {
               count++;
               
           }
      }
      if(count>0)
      {
         
            // Points the hand from the first unmatched real object to its shadow. With no enabled
            // colliders, including before TouchEnable runs, the hand is hidden and its targets
            // cleared.
            for(int i = 0; i<RealSprites.Count; i++)
             {
                 if(RealSprites[i].GetComponent<Collider2D>().enabled)
                 {
                    handmove.sourceObj = RealSprites[i];
                    handmove.targetObj = ShadowSprites[i];
                    break;
                 }
             }
             Hand.SetActive(true);
      }
      else
      {
          Hand.SetActive(false);
          handmove.targetObj=handmove.sourceObj=null;
      }
    }
    
   

}
