using UnityEngine;

public class SliderEventController : MonoBehaviour
{
    public UISlider slider;
    public UIScrollList scrollList;
    int updatedOnce = 0;
    /// <summary>
    /// count is static, so every instance shares it. If content is null it keeps its previous
    /// value, which starts at 0.
    /// </summary>
    static int count;
    string content;
    void Awake()
    {
       
        content = UserFile.Instance.ReadString("1", "Content", UserFile.Instance.m_hasStaffDicContent);

        if(content != null)
        {
            count = content.ToCharArray().Length;
        }
    }


    void OnEnable()
    {
        IsSliderEnabled();
    }

    /// <summary>
    /// Runs the check once, on the first frame only. updatedOnce is never reset, so later enables rely on
    /// OnEnable alone.
    /// </summary>
    void Update()
    {
        if (updatedOnce == 0)
        {
            IsSliderEnabled();
        }
        updatedOnce = 1;
    }

    public void IsSliderEnabled()
    {
        slider.Value = 0;
        // The scrollbar is reset to the top, then shown only when the text is longer than 56
        // characters.
        if (count > 56)
        {
            slider.gameObject.SetActive(true);
        }
        else
        {
            slider.gameObject.SetActive(false);
        }
    }
}
