/*
 * Holds inspector-assigned references to a native ad layout's text, image and button objects,
 * along with its content root and placement id.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookNativeView : MonoBehaviour
{
    [Header("Text:")]
    public Text advertiserName;
    public Text socialContext;
    public Text body;
    public Text sponsored;

    [Header("Images:")]
    public GameObject mediaView;
    public GameObject iconImage;

    [Header("Buttons:")]
    public Button callToActionButton;

   public GameObject goAdContent;
    public string placementId;
}
