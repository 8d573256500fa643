/*
 * A reusable modal that shows a title and message with either one OK button or Yes and No buttons.
 * The caller passes a target object and method names. Pressing a button sends the matching name to
 * that object by SendMessage and then destroys the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDialog : MonoBehaviour
{
    gmScript gmscript;
    [SerializeField] private Text title;
    [SerializeField] private Text info;
    [SerializeField] private GameObject buttonOk;
    [SerializeField] private GameObject buttonYes;
    [SerializeField] private GameObject buttonNo;

    GameObject obj;
    string send_yes;
    string send_no;

    [SerializeField] private GameObject DialogObj;



    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// An unknown mode only logs and leaves all three buttons active. gmscript is found only here,
    /// so no() depends on init having run first.
    /// </summary>
    public void init( string mode,string title, string info, GameObject obj = null, string send_yes="",string send_no="")
    {
        gmscript= GameObject.Find("GameManager").GetComponent<gmScript>();

        if (mode == "OKONLY")
        {
            buttonYes.SetActive(false);
            buttonNo.SetActive(false);
        }
        else if (mode == "YESNO")
        {
            buttonOk.SetActive(false);
        }
        else
        {
            Debug.Log("ダイアログエラー: "+mode);
        }
        this.title.text = title;
        this.info.text = info;
        this.obj = obj;
        this.send_yes = send_yes;
        this.send_no = send_no;
    }

    public void setSize(Vector2 size)
    {
        DialogObj.GetComponent<RectTransform>().sizeDelta = size;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void action_yes()
    {
        obj.SendMessage(send_yes);
        Destroy(this.gameObject);
    }
    public void action_no()
    {
        obj.SendMessage(send_no);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// An empty send_yes just closes the dialog, which is how OKONLY dialogs built with the
    /// defaults close.
    /// </summary>
    public void yes()
    {
        if (send_yes == string.Empty)
        {
            Destroy(this.gameObject);
        }
        else
        {
            action_yes();
        }
    }
    /// <summary>
    /// An empty send_no also plays the cancel sound before closing.
    /// </summary>
    public void no()
    {
        if (send_no == string.Empty)
        {
            gmscript.playSe("cancel");
            Destroy(this.gameObject);
        }
        else
        {
            action_no();
        }
    }    
}
