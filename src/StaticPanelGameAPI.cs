using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StaticPanelGameAPI : MonoBehaviour {
    

    #region Private Fields
    public List<StaticDetails> AppDetails;
    public static StaticPanelGameAPI Instance;
    public GameObject MoreGameStaticanel;
    private string[] data;
    private bool InternetConnection;
    private string url = string.Empty;
    #endregion

    #region Methods
    //This method is called before Start method and used for initialisations
    void Awake()
    {
        // Set in Awake so other scripts can reach it from their Start.
        Instance = this;
    }
    //After intialisation Start method run
    void Start()
    {
        url = "http://moregames.example/GameDevelopment/MoreGameApi/gameapi.php?game=" + Application.identifier + "&device=android";
        // If Hasn't been opened on this date then call API
        if (CheckDate())
            StartCoroutine("StartToCallApi");
        else 
        // If data in PlayerPref has already eXist then loaded that data to avoid Api call again and again
        if (PlayerPrefs.HasKey("MoreGameListStatic"))
        {
            AppDetails = Prefs.LoadJson<List<StaticDetails>>("MoreGameListStatic");
            StaticMoreGameController.instance.DownloadData();
            MoreGameStaticanel.SetActive(true);
        }
        else
            // If data is not eXist in PlayerPref then Api called and save Data
            StartCoroutine("StartToCallApi");
    }

    //Created the IEnumerator StartToCallApi to call the service
    IEnumerator StartToCallApi()
    {
        WWW www = new WWW(url);
        yield return www;
        //If Internet has been working fine then get data from Api and load
        if (www.error == string.Empty || www.error == null)
        {
            //Check whether Api gives data or not
            if (www.isDone)
            {
                Debug.Log("WEB service");
                //spliting data as per the charecter set at the end of the each.
                data = www.text.Split('#');
                AppDetails = new List<StaticDetails>();
                int count = 0;
                foreach (string item in data)
                {
                    // Each entry is name|link|image, and any fields past the third are ignored.
                    string[] temp = item.Split('|');
                    //Skip incomplete entries such as the empty one after the last separator
                    if (temp.Length < 3)
                        continue;
                    //If Current App Packagename matched with received data Packagename then particular data not be stored.
                    if (!IsSelfAndroid(temp[1].Trim()))
                    {
                        // count advances only for kept entries, so No runs 0, 1, 2… with no gaps
                        // even when the current app is skipped.
                        StaticDetails _AppDetails = new StaticDetails(count, temp[0].Trim(), temp[1].Trim(), temp[2].Trim());
                        AppDetails.Add(_AppDetails);
                        count++;
                    }
                }
                //Save data with the help of prefs
                Prefs.SaveJson<List<StaticDetails>>("MoreGameListStatic", AppDetails);
                //Data is downloaded here
                StaticMoreGameController.instance.DownloadData();
                MoreGameStaticanel.SetActive(true);
            }
        }
        //If Api not responded then moreGamePanel don't generate.
        else
        {
            // On error the cached list is not loaded, so the panel stays hidden for this launch.
            MoreGameStaticanel.SetActive(false);
        }
    }

    //CheckDate method compare today day with saved prefs day and returns bool value.
    bool CheckDate()
    {
        // The default is yesterday's day number, so a first launch always counts as a new day.
        // Only the day of month is stored, so the API is called whenever it differs from the last
        // launch's day.
        if (PlayerPrefs.GetInt("KidsDate", System.DateTime.Today.Date.Day - 1) != System.DateTime.Today.Date.Day)
        {
            // The day is saved before the request runs, so a failed fetch is not retried until the
            // day changes.
            PlayerPrefs.SetInt("KidsDate", System.DateTime.Today.Date.Day);
            return true;
        }
        return false;
    }

    //IsSelfAndroid method compare current game packagename with received package and returns bool value
    bool IsSelfAndroid(string link)
    {
        // Takes the text after the first '='. A link without '=' throws here.
        string packageName = link.Split('=')[1];
        if (packageName == Application.identifier)
            return true;

        return false;
    }

    //IsSelfIOS method compare current game packagename with received package and returns bool value
    bool IsSelfIOS(string link)
    {
        if ("https://itunes.apple.com/us/app/idXXXXXXXXX" == link)
            return true;

        return false;
    }
    #endregion
}

#region Custom Datatype
[System.Serializable]
public class StaticDetails
{
    //Details of game and All fields are set as public to store data
    public int No;
    public string Name;
    public string PackageName;
    public string imageLink;

    public StaticDetails( int _no, string _name, string _packagename, string _imageLink) 
    {
        No = _no;
        Name = _name;
        PackageName = _packagename;
        imageLink = _imageLink;
    }
}
#endregion
