/*
 * Opens a fixed web page whenever the linked Button raises its tap event, and subscribes only
 * while this component is enabled.
 */
using UnityEngine;

public class ButtonLike : MonoBehaviour
{
    public Button likeButton;

    void OnEnable()
    {
        likeButton.OnTapEvent += LikeButton_OnTap;
    }

    void OnDisable()
    {
        likeButton.OnTapEvent -= LikeButton_OnTap;
    }
    
	void Start ()
    {

	}

	void Update ()
    {

	}

    private void LikeButton_OnTap()
    {
        Application.OpenURL("https://www.facebook.com/examplepage");
    }
}
