using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the more-games panel: one copy of the item template per game, named after it, showing its
/// downloaded picture and opening its store link when tapped.
/// </summary>
public class StaticMoreGameController : MonoBehaviour
{
    public static StaticMoreGameController instance;
    public Transform content;
    public GameObject itemTemplate;

    void Awake()
    {
        instance = this;
    }

    public void DownloadData()
    {
        content.ClearallChilds();
        foreach (StaticDetails details in StaticPanelGameAPI.Instance.AppDetails)
        {
            GameObject item = Instantiate(itemTemplate, content);
            item.name = details.Name;
            item.SetActive(true);
            string link = details.PackageName;
            item.GetComponent<Button>().onClick.AddListener(() => Application.OpenURL(link));
            StartCoroutine(DownloadImage(item.GetComponent<Image>(), details.imageLink));
        }
    }

    IEnumerator DownloadImage(Image image, string imageLink)
    {
        WWW www = new WWW(imageLink);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }
}
