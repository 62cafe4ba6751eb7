/*
 * Shows a localized download dialog through an Android plugin when tapped, and opens the Android
 * URL if the positive option is chosen. Start picks the title, description and button captions
 * from the global language setting. OnTap passes them to the plugin together with this object's
 * name and the handler method name, and the plugin's reply comes back as a string through
 * DialogHandler. Press and release scale the object up and back.
 */
using System;
using UnityEngine;
using TouchScript.Gestures;

public class ButtonApp : MonoBehaviour
{
    public string URLAndroid;
    public string URLiOS;
    public string URLOther;

    public string titleID;
    public string titleEN;
    public string descriptionID;
    public string descriptionEN;

    private string title;
    private string description;
    private string captionDownload;
    private string captionClose;
	
	void Start () {
        // For any language other than id or en, these fields stay null.
        if (Globals.instance.language == Globals.Language.id)
        {
            title = titleID;
            description = descriptionID;
            captionDownload = "Unduh";
            captionClose = "Tutup";
        }
        else if (Globals.instance.language == Globals.Language.en)
        {
            title = titleEN;
            description = descriptionEN;
            captionDownload = "Download";
            captionClose = "Close";
        }
        
    }
    void OnEnable()
    {
		GetComponent<TapGesture>().Tapped +=     OnTap;
		GetComponent<PressGesture>().Pressed +=   OnPress;
		GetComponent<ReleaseGesture>().Released += OnRelease;
    }

    void OnDisable()
    {
        GetComponent<TapGesture>().Tapped -= OnTap;
        GetComponent<PressGesture>().Pressed -= OnPress;
        GetComponent<ReleaseGesture>().Released -= OnRelease;
    }

    public void DialogHandler(string message) {

         Debug.Log("Received data from DialogHandler: " + message);

         if (message == "neutral") {

         }
         else if (message == "positive")
         {
             // Only the positive reply acts; neutral and negative replies do nothing beyond the
             // log line.
             Application.OpenURL(URLAndroid);
         }
         else if (message == "negative")
         {
         
         }
    }

    void Update()
    {
    }

    private void OnTap(object sender, EventArgs e)
    {
        try
        {
            // Close is passed before the download caption, and the object name plus the string
            // DialogHandler are passed so the reply can reach the method above, so renaming either
            // one breaks the callback.
            AndroidPlugin.showDialog(title, description, captionClose, captionDownload, null, gameObject.name, "DialogHandler");

        }
        catch(Exception)
        {
        }
    }

    public void OnPress(object sender, EventArgs e)
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "time", 0.35f, "easetype", iTween.EaseType.easeOutBounce));
    }

    public void OnRelease(object sender, EventArgs e)
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.35f, "easetype", iTween.EaseType.easeInBounce));
    }
}
