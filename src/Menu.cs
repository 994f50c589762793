/*
 * Serves menu buttons and shop entries. It fills the best score, last score and gold labels, loads
 * scenes, and buys or selects heroes through Settings and SELLECT. It grants gold for a finished
 * rewarded ad and shares a PNG of the upper half of the screen through an Android send intent.
 * Share goes through ShareScreenshot so the file exists before ShareShow sends it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.IO;
 

public class Menu : MonoBehaviour
{
    public Text textBest;
    public Text textOld;
    public Text textGold;
    public Image spritNNJ;
    int ind;
    
    bool isProcessing;
    // Start is called before the first frame update
    void Start()
    {

        // textBest alone gates all three labels, so textOld and textGold must be set on any object
        // that sets textBest.
        if (textBest)
        {
                textBest.text = Settings.SavBest().ToString();
            
            textOld.text = Settings.SavOld().ToString();
            textGold.text = Settings.SavGold().ToString();
        }
        if (spritNNJ)
        {
            spritNNJ.sprite = SELLECT.GetSprite(Settings.SavSelect());
        }
        // Shop buttons are named "sh" plus the hero index, so "sh3" checks hero 3; an unlocked
        // hero's label becomes "open", which PayOpenHero later reads.
        if (GetComponent<Button>() && name.IndexOf("sh") >= 0)
        {
            int indSet = int.Parse(name.Replace("sh", string.Empty));
            if(Settings.OpenOrNotSel(indSet))
            {
                GetComponentInChildren<Text>().text = "open";
            }
        }

    }
    private void Update()
    {
        if(Input.GetKey(KeyCode.Escape))
        {
            // Holding Escape calls LoadScene for scene 0 on every frame it is held.
            SceneManager.LoadScene(0);
        }
    }
    public void MenuLoad()
    {
        SceneManager.LoadScene(0);
    }
    public void Reload()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void PlayGame()
    {
         SceneManager.LoadScene(1);
 
    }
    public void ExitGame()
    {
        Application.Quit();
    }
    public void ShowShop(GameObject pShop)
    {
        pShop.SetActive(true);
    }
    public void PayOpenHero(int ind)
    {
        if(GetComponentInChildren<Text>().text == "open")
        {
            // GetSprite(ind) already stores the sprite as current, and SetSprite stores it again.
            SELLECT.SetSprite(SELLECT.GetSprite(ind));
            Settings.SavSelect(ind);
            SceneManager.LoadScene(0);
        }
        else
        {
            // Otherwise the label holds the price. With 70 gold and a price of 50, SavGold(-50)
            // leaves 20, the hero is unlocked and selected, and scene 0 reloads; with too little
            // gold nothing happens.
            int price = int.Parse(GetComponentInChildren<Text>().text);
            if (Settings.SavGold() >= price)
            {
                Settings.SavGold(-price);
                Settings.OpenSel(ind);
                Settings.SavSelect(ind);
                SceneManager.LoadScene(0);
            }
        }

        
    }
    public void ShowVideo()
    {
        if (Advertisement.IsReady())
        {
            // The reward is granted and the menu reloaded only once the ad was watched to the end.
            Advertisement.Show(new ShowOptions { resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                {
                    // SavGold adds to the stored total, so this grants 10 gold.
                    Settings.SavGold(10);
                    SceneManager.LoadScene(0);
                }
            } });
        }
    }
    public void Share()
    {
        StartCoroutine(ShareScreenshot());
    }
    void ShareShow()
    {
        // Same path that ShareScreenshot writes the image to.
        string destination = Path.Combine(Application.persistentDataPath, "screenShot.png");

        if (!Application.isEditor) //проверка на то, запущен ли проект в режиме "Редактор"
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            //---Заносим текст в интент
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "https://play.google.com/store/apps/details?id=com.EvdaFen.NNJ");
            
            //---Устанавливаем тип интента
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            //---Заносим изображение в интент
 
             intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
 
            //---Устанавливаем тип интента
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            // The intent is started from Unity's current Android activity.
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            // setType is called twice, and the last call ("image/png") is the one that applies.
            currentActivity.Call("startActivity", intentObject);
        }
    }
    private IEnumerator ShareScreenshot()
    {
        isProcessing = true;

        // Wait until the end of Unity frame to make a screenshot
        yield return new WaitForEndOfFrame();

        // Create a snapshot with Textures
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height/ 2, TextureFormat.RGB24, true);
        // ReadPixels counts rows from the bottom, so starting at Screen.height / 2 copies the
        // upper half; on a 1920-pixel-high screen that is rows 960 to 1919 into the 960-row
        // texture.
        screenTexture.ReadPixels(new Rect(0, Screen.height / 2, Screen.width, Screen.height/ 2), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        // The texture is destroyed once encoded, since only the PNG bytes are written out.
        Destroy(screenTexture);
        string destination = Path.Combine(Application.persistentDataPath, "screenShot.png");
        File.WriteAllBytes(destination, dataToSave);


        isProcessing = false;

        ShareShow();
    }
}
