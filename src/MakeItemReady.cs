/*
 * Fills a notice panel's title and body from UserFile's notice data. The slider shows only for
 * bodies longer than 68 characters and is reset to zero whenever the panel is enabled.
 */
using UnityEngine;

public class MakeItemReady : MonoBehaviour
{
    public UISlider slider ;
    public SpriteText title ;
    public SpriteText content ;
    public GameObject scrollList;

    static int count = 0;

    void Start()
    {
        CreateNoticeItem("1");
    }

    void OnEnable()
    {
        slider.Value = 0;
    }

    /// <summary>
    /// 设置公告内容
    /// </summary>
    /// <param name="id"></param>
    public void CreateNoticeItem(string id) 
    {
         content.Text = UserFile.Instance.ReadString(id,"details",UserFile.Instance.m_hasNoticeDicContent);
         title.Text = UserFile.Instance.ReadString(id,"title",UserFile.Instance.m_hasNoticeDicContent);

         // The field is static, so every instance shares the latest body length.
         count=content.Text.Length;

         if (count > 68)
         {
             this.slider.gameObject.SetActive(true );
         }
         else
         {
             this.slider.gameObject.SetActive(false);
         }

         // Deactivating and reactivating the list makes Unity rerun its disable and enable
         // callbacks after the new text is set.
         scrollList.SetActive(false);
         scrollList.SetActive(true);
    }
}
