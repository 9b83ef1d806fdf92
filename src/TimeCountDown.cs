/*
 * Once a second, writes the current clock time and then either a full-stamina notice, when
 * "IceCream" equals 100, or the remaining time from UserProfileManager into child text meshes.
 */
using UnityEngine;

public class TimeCountDown : MonoBehaviour {

    public TextMesh countDown;
    public TextMesh dateTime;
    private TextMesh dateTimeText;
    private TextMesh countDownText;
    private long fixedTime = 60 * 5;
    GameObject[] sameObject;
    
	void Awake () {
        gameObject.SetActive(false);
        dateTimeText = dateTime.transform.FindChild("Date").GetComponent<TextMesh>();
        countDownText = countDown.transform.FindChild("CountDown").GetComponent<TextMesh>();
        InvokeRepeating("CountDown", 0, 1f);  
	}
	void Start () {
	}
    void OnEnable()
    {
        
    }
    void Update()
    {
    }
    void CountDown()
    {
        dateTimeText.text = System.DateTime.Now.ToString("HH : mm : ss");
        // Only exactly 100 shows the notice; values above 100 fall to the timer branch.
        if (PlayerPrefs.GetInt("IceCream") == 100)
        {
            countDownText.fontSize = 55;
            countDownText.text = "体力值已满";
        }
        else
        {
            countDownText.fontSize = 75;
            countDownText.text = UserProfileManager.GetCountDownTime();
        }  
    }
 }
