/*
 * Runs a material exchange screen. Four slots page through material ids from rArray or advArray.
 * Clicking a slot loads that material on the left and its exchange result on the right, and
 * DoExchange spends the left amount to receive result material. At Init the exchange-table rows
 * are sorted by ExchangeTypeId into an R list and an Adv list, and GetRid or GetADVid map a
 * material id to its row. Owned counts come from MaterialControl's table, and a trade writes them
 * through AddData and SaveData. The effects run on timed Invoke calls and coroutines while the
 * zheZhao overlay is up. Init must run before any click, and Start calls it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller for the exchange panel; the static ins points at the instance whose Start ran last.
/// </summary>
public class ExControl : MonoBehaviour
{
    public GameObject TagBig;
    /// <summary>
    /// Current tab. JudgeIndex draws from advArray when this is AdvExchange and from rArray
    /// otherwise, and MakeRightMater branches on it. Init and ClickRMater set RExchange;
    /// ClickAdvMater sets AdvExchange.
    /// </summary>
    private ExchangeType type;
    public GameObject YellowBz;
    /// <summary>
    /// The two tabs. RExchange trades for the single id in its row's Exchange cell. AdvExchange
    /// trades for a random one of the ids split from that cell.
    /// </summary>
    public enum ExchangeType
    {
        RExchange,
        AdvExchange,
    }

    /// <summary>
    /// Material ids listed on the R tab, four to a page in order; page n shows indexes 4n−4 to
    /// 4n−1.
    /// </summary>
    public int[] rArray;

    /// <summary>
    /// Material ids listed on the Adv tab, paged the same way as rArray.
    /// </summary>
    public int[] advArray;
    /// <summary>
    /// Counts page draws that ran past the array since the last tab or left-arrow click. Chnage
    /// still animates slot 1 on a last page while this is 2 or less.
    /// </summary>
    private int biaoshi;

    public GameObject TiShi;

    public GameObject mater1;
    public GameObject mater2;
    public GameObject mater3;
    public GameObject mater4;

    public UIButton materBtn1;
    public UIButton materBtn2;
    public UIButton materBtn3;
    public UIButton materBtn4;

    public UIButton BtnLeft;
    public UIButton BtnRight;

    public UIButton RButton;
    public UIButton AdvButton;

    public GameObject mainWelfare;

    public UIButton btnReturn;
    public GameObject ExPanel;
    public GameObject leftPrefab;
    public GameObject rightPrefab;
    public GameObject leftParent;
    public GameObject rightParent;


    /// <summary>
    /// Set to false when MakeRightMater's R branch fails; DoExchange then ignores clicks until a
    /// later pick succeeds.
    /// </summary>
    private bool canExchange = true;

    /// <summary>
    /// Duration, in seconds, of HideTiShi's shrink; the prompt first stays up for delay (2 s).
    /// </summary>
    private float moveTime = 0.4f;

    private float delay = 2.0f;
    private iTween.EaseType moveType = iTween.EaseType.linear;
    /// <summary>
    /// Icon of the R result, set by MakeRightMater and read by ShowGet 1.5 s after a trade.
    /// </summary>
    private string imgNameNewR = string.Empty;
    /// <summary>
    /// Recomputed on each pick in MakeItemLeft. When false, MakeRightMater leaves the left icon,
    /// background, amount and judgeCount as they were.
    /// </summary>
    private bool isMake = true;
    /// <summary>
    /// Set when JudgeIndex hits an exception while drawing a page; while it is set, Chnage skips
    /// slots 2–4.
    /// </summary>
    private bool isLastIndex;

    /// <summary>
    /// Ids that skip the left-side refresh. An Adv pick of a buleRarr id is also rolled back in
    /// MakeRightMater.
    /// </summary>
    public int[] blueArr;
    public int[] buleRarr;

    /// <summary>
    /// Background name for the left item, chosen from the picked material's rank in MakeRightMater.
    /// </summary>
    private string strBgR = string.Empty;


    /// <summary>
    /// Tab flags. A tab click replays the slot animation only when its own flag is false.
    /// BtnRightBeClick clears both flags, so the next tab click always animates.
    /// </summary>
    private bool isInR = true;

    private SpriteText amountText;

    public UIButton AddBtn;
    public UIButton MinusBtn;
    public UIButton DoEx;

    public GameObject rightAdvMater;
    public GameObject WenHao;
    private MaterialControl materialControl;
    private Dictionary<string, int> materialDic; //已拥有的材料哈希表

    /// <summary>
    /// Assigned in Start after Init returns, so it is still unset while Init runs.
    /// </summary>
    public static ExControl ins;
    /// <summary>
    /// Number of active right-side result objects, counted on each DoExchange to choose the R or
    /// Adv path.
    /// </summary>
    private int tagNum;

    /// <summary>
    /// Material ids read from each slot's RecordId in ShowNewCount.
    /// </summary>
    private int judgeId1;
    private int judgeId2;
    private int judgeId3;
    private int judgeId4;


    public Animation Ani;
    public Color translucenceColor;
    public GameObject zheZhao;
    public GameObject starPrefab;
    public GameObject grayMat;
    public GameObject getMaterIal;

    public GameObject getPrefab;

    public GameObject tag;
    /// <summary>
    /// Set on the upper-limit stop and in DoAdvExchange's catch; DoExchange then returns before
    /// hiding DoEx and refreshing the slot counts.
    /// </summary>
    private bool breakIt;
    /// <summary>
    /// Blocks a second DoExchange while a trade's effects run; SetAdvFalse clears it.
    /// </summary>
    private bool isExchanging;
    private iTween.EaseType changeType = iTween.EaseType.easeOutQuad;
    private bool isInAdv;

    /// <summary>
    /// 1-based page number. Each page has numInIndex slots, so page 3 covers array indexes 8 to 11.
    /// </summary>
    private int Index = 1;
    private int numInIndex = 4;
    /// <summary>
    /// Exchange-table row numbers (starting at 1) whose ExchangeTypeId is "1" or "2".
    /// JudgeExchangeID fills them, and GetRid and GetADVid scan them in order.
    /// </summary>
    private List<int> listArrR = new List<int>();
    private List<int> listArrAdv = new List<int>();
    /// <summary>
    /// First array index of the current page. It is 0 on page 1, which BtnLeftBeClick uses to do
    /// nothing there.
    /// </summary>
    private int startIndex = 0;


    /// <summary>
    /// Left item found by tag in DoAdvExchange and hidden 1.5 s later by DestroyGoLeft.
    /// </summary>
    private GameObject goLeft;

    /// <summary>
    /// Owned count of the spent material after the last trade; ShowNewCount writes it onto that
    /// material's slot.
    /// </summary>
    private int newCount;

    /// <summary>
    /// Owned count of the received material after the last trade, read back from materialDic and
    /// shown by ShowNewCount.
    /// </summary>
    private int allNum;

    /// <summary>
    /// Goods id received in the last trade, as text from the exchange table; null until the first
    /// trade sets it.
    /// </summary>
    private string resultId;
    /// <summary>
    /// Left amount parsed at the start of DoAdvExchange or DoRExchange; DoExchange compares it with
    /// 5 afterwards.
    /// </summary>
    private int advBeforeNum;
    private int beforeNum;
    private Color grayMatColor;
    private Color iconColor;
    private Color bgColor;
    /// <summary>
    /// Material currently on the left. previousMatId keeps the pick before it so that a failed pick
    /// can revert.
    /// </summary>
    private int selectedMatId = 0;
    private int previousMatId;
    /// <summary>
    /// Owned-count text taken from the clicked slot; it is parsed for the zero check and passed to
    /// MakeRightMater.
    /// </summary>
    private string ownedCountText;
    /// <summary>
    /// Texture name of the clicked icon, reused as the resource name of the left icon.
    /// </summary>
    private string iconName;
    private int exchangeRow; //可兑换素材

    /// <summary>
    /// Background name of the R result, chosen by its rank and read by ShowGet.
    /// </summary>
    private string strBg;
    /// <summary>
    /// Owned count of the current pick; Add never lets the left amount rise above it.
    /// </summary>
    private int judgeCount;

    private void Start()
    {
        Init();
        ins = this;
    }

    /// <summary>
    /// Wires the buttons, caches the owned-material table, sorts the exchange rows and draws page 1
    /// of the R tab. It then hides any active left or right item and parks DoEx, so a fresh pick
    /// starts from an empty screen.
    /// </summary>
    public void Init()
    {
        type = ExchangeType.RExchange;
        BtnLeft.SetValueChangedDelegate(BtnLeftBeClick);
        BtnRight.SetValueChangedDelegate(BtnRightBeClick);
        RButton.SetValueChangedDelegate(ClickRMater);
        AdvButton.SetValueChangedDelegate(ClickAdvMater);
        btnReturn.SetValueChangedDelegate(HideEx);

        // All four icons share one handler; MakeItemLeft tells them apart by the RecordId on the
        // clicked object's parent.
        materBtn1.SetValueChangedDelegate(MakeItemLeft);
        materBtn2.SetValueChangedDelegate(MakeItemLeft);
        materBtn3.SetValueChangedDelegate(MakeItemLeft);
        materBtn4.SetValueChangedDelegate(MakeItemLeft);


        AddBtn.SetValueChangedDelegate(Add);
        MinusBtn.SetValueChangedDelegate(TakeOut);
        DoEx.SetValueChangedDelegate(DoExchange);

        // Cached once here; every owned-count lookup in this class goes through materialDic.
        materialControl = MaterialControl.instance;
        materialDic = materialControl.m_hasMaterialTable;

        // Has to run before any pick, since GetRid and GetADVid scan the lists it fills.
        JudgeExchangeID();

        JudgeIndex(1);

        // UI034_3 marks the active tab and UI034_4 the other one; the tab click handlers swap them
        // the same way.
        RButton.renderer.material.mainTexture = (Texture) Resources.Load("MatTexture/UI034_3");
        AdvButton.renderer.material.mainTexture = (Texture) Resources.Load("MatTexture/UI034_4");

        // FindGameObjectWithTag returns only active objects, so an item that is already hidden is
        // just skipped.
        GameObject LeftMater = GameObject.FindGameObjectWithTag("LeftItemMater");
        if (LeftMater != null)
        {
            LeftMater.SetActive(false);
        }
        GameObject RightMater = GameObject.FindGameObjectWithTag("RightItemMater");
        if (RightMater != null)
        {
            RightMater.SetActive(false);
        }

        // Zero scale and inactive. MakeItemLeft activates DoEx and scales it up to 75/65.
        DoEx.transform.localScale = new Vector3(0, 0, 0);
        DoEx.gameObject.SetActive(false);
    }

    /// <summary>
    /// Walks exchange rows 1 through the line count of the BeforeMaterName column and files each
    /// row number by its ExchangeTypeId. "1" goes into listArrR, "2" into listArrAdv, and any other
    /// value into neither. A second call appends the same rows again; lookups return the first
    /// match, so their results stay the same.
    /// </summary>
    public void JudgeExchangeID()
    {
        int count = UserFile.Instance.ReadLineCount("BeforeMaterName",
            UserFile.Instance.m_hasExchangeDicContent);
        for (int i = 1; i <= count; i++)
        {
            string item = i.ToString();
            string typeId = UserFile.Instance.ReadString(item, "ExchangeTypeId",
                UserFile.Instance.m_hasExchangeDicContent);
            if (typeId == "1")
            {
                listArrR.Add(i);
            }
            else if (typeId == "2")
            {
                listArrAdv.Add(i);
            }
        }
    }

    /// <summary>
    /// Invoked 1.5 s after a trade starts so that DoExchange accepts the next one.
    /// </summary>
    public void SetAdvFalse()
    {
        isExchanging = false;
    }

    /// <summary>
    /// Handler of the DoEx button. If rightPrefab or rightAdvMater is active it runs the R path,
    /// otherwise the Adv path. Each path refuses to run while isExchanging is set, hides WenHao and
    /// raises the overlay. When breakIt stays false and at least 5 were offered, it also shrinks
    /// DoEx to zero over 0.5 s and refreshes the slot counts.
    /// </summary>
    public void DoExchange(IUIObject obj)
    {
        breakIt = false;
        tagNum = 0;

        // Nothing happens while canExchange is false.
        if (canExchange)
        {
            if (rightPrefab.activeInHierarchy)
            {
                tagNum++;
            }
            if (rightAdvMater.activeInHierarchy)
            {
                tagNum++;
            }
            if (tagNum > 0)
            {
                // isExchanging blocks a second trade until SetAdvFalse runs 1.5 s later; the overlay
                // zheZhao stays up 0.1 s longer so the screen stays blocked until then. It is raised
                // after DoRExchange returns, so a trade that throws does not block later ones.
                if (!isExchanging)
                {
                    DoRExchange();
                    isExchanging = true;
                    WenHao.SetActive(false);
                    zheZhao.SetActive(true);
                    Invoke("SetAdvFalse", 1.5f);
                    Invoke("SetZheZhaoFalse", 1.6f);
                    if (breakIt) return;
                    // Only when at least 5 were offered does DoEx shrink and the slot counts
                    // refresh.
                    if (beforeNum >= 5)
                    {
                        AnimationController.instance.DoScaleTo(DoEx.gameObject,
                            new Vector3(0, 0, 0), 0.5f, 0,
                            null, iTween.EaseType.linear, false);
                        ShowNewCount();
                    }
                }
            }
            else
            {
                if (!isExchanging)
                {
                    // On this path the flag is raised before the trade runs; the two Invokes below
                    // clear it and the overlay in either case.
                    isExchanging = true;
                    DoAdvExchange();
                    WenHao.SetActive(false);
                    zheZhao.SetActive(true);
                    Invoke("SetAdvFalse", 1.5f);
                    Invoke("SetZheZhaoFalse", 1.6f);
                    // The return comes after the flag-clearing and overlay Invokes are scheduled,
                    // so those still run when the trade stopped.
                    if (breakIt) return;
                    if (advBeforeNum >= 5)
                    {
                        AnimationController.instance.DoScaleTo(DoEx.gameObject,
                            new Vector3(0, 0, 0), 0.5f, 0,
                            null, iTween.EaseType.linear, false);
                        ShowNewCount();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Invoked 1.6 s after a trade, or 0.5 s after a page or tab change.
    /// </summary>
    private void SetZheZhaoFalse()
    {
        zheZhao.SetActive(false);
    }

    /// <summary>
    /// Refreshes the count shown on each visible slot. The traded source shows newCount and the
    /// received material shows allNum. resultId is null until a trade sets it; int.Parse then
    /// throws and the empty catch silently stops the refresh.
    /// </summary>
    public void ShowNewCount()
    {
        try
        {
            // The RecordId ids come from JudgeIndex. The spent id is checked first, and a slot
            // that shows neither the spent nor the received id keeps its text.
            judgeId1 = mater1.GetComponentInChildren<RecordId>().materId;
            if (judgeId1 == selectedMatId)
            {
                mater1.GetComponentInChildren<SpriteText>().Text = newCount.ToString();
            }
            else if (judgeId1 == int.Parse(resultId))
            {
                mater1.GetComponentInChildren<SpriteText>().Text = allNum.ToString();
            }

            judgeId2 = mater2.GetComponentInChildren<RecordId>().materId;
            if (judgeId2 == selectedMatId)
            {
                mater2.GetComponentInChildren<SpriteText>().Text = newCount.ToString();
            }
            else if (judgeId2 == int.Parse(resultId))
            {
                mater2.GetComponentInChildren<SpriteText>().Text = allNum.ToString();
            }

            judgeId3 = mater3.GetComponentInChildren<RecordId>().materId;
            if (judgeId3 == selectedMatId)
            {
                mater3.GetComponentInChildren<SpriteText>().Text = newCount.ToString();
            }
            else if (judgeId3 == int.Parse(resultId))
            {
                mater3.GetComponentInChildren<SpriteText>().Text = allNum.ToString();
            }

            judgeId4 = mater4.GetComponentInChildren<RecordId>().materId;
            if (judgeId4 == selectedMatId)
            {
                mater4.GetComponentInChildren<SpriteText>().Text = newCount.ToString();
            }
            else if (judgeId4 == int.Parse(resultId))
            {
                mater4.GetComponentInChildren<SpriteText>().Text = allNum.ToString();
            }
        }
        catch
        {
        }
    }

    //隐藏提示		
    public void HideTiShi()
    {
        AnimationController.instance.DoScaleTo(TiShi,
            new Vector3(0, 0, TiShi.gameObject.transform.localScale.z),
            moveTime, delay, delegate { TiShi.SetActive(false); }, moveType, true);
    }

    /// <summary>
    /// Hides the left item cached in goLeft by DoAdvExchange; Invoked 1.5 s after that trade.
    /// </summary>
    public void DestroyGoLeft()
    {
        goLeft.SetActive(false);
    }

    /// <summary>
    /// Adv trade. It reads the offered left amount and rejects a missing or sub-5 amount with a
    /// prompt. It then draws a random result id from the row's Exchange cell and converts the
    /// amount by the row's count ratio. After checking the cap it writes both counts, calls
    /// SaveData and starts the timed effects. An exception inside the trade block sets breakIt and
    /// shows a prompt instead.
    /// </summary>
    public void DoAdvExchange()
    {
        try
        {
            // The parse fails when no active object carries the leftMaterNum tag or its text is
            // not a number; both cases land in the catch.
            advBeforeNum =
                int.Parse(
                    GameObject.FindGameObjectWithTag("leftMaterNum")
                        .GetComponent<SpriteText>()
                        .Text);
        }
        catch
        {
            AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_sup_4"));
            TiShi.SetActive(true);
            TiShi.GetComponentInChildren<SpriteText>().Text = "还没有选择要拿来兑换的素材哦！";
            HideTiShi();
            return;
        }
        // Add and TakeOut move the amount in steps of 5 and never below 5. An amount under 5
        // therefore means fewer than 5 were owned, and MakeRightMater showed that count in red.
        if (advBeforeNum < 5)
        {
            TiShi.SetActive(true);
            TiShi.GetComponentInChildren<SpriteText>().Text = "你没有更多的素材可以兑换啦！";
            AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_sup_4"));
            HideTiShi();
        }
        else
        {
            try
            {
                AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_sup_1"));
                AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_sup_2"));

                //增加素材到兑换结果

                string exchange =
                    UserFile.Instance.ReadString(exchangeRow.ToString(), "Exchange",
                        UserFile.Instance.m_hasExchangeDicContent);
                // A cell without ';' splits into one element, so the draw below always returns it.
                string[] resultIds = exchange.Split(new[] {';'});
                // Random.Range with int bounds excludes the upper bound, so rand runs from 0 to
                // Length−1 and the loop always finds its index. With three ids, rand is 0, 1 or 2.
                var rand = Random.Range(0, resultIds.Length);
                for (int i = 0; i < resultIds.Length; i++)
                {
                    if (i == rand)
                    {
                        resultId = resultIds[i];
                        break;
                    }
                }


                int beforeCount =
                    int.Parse(
                        UserFile.Instance.ReadString(exchangeRow.ToString(), "BeforeMaterCount",
                            UserFile.Instance.m_hasExchangeDicContent));
                int afterCount =
                    int.Parse(
                        UserFile.Instance.ReadString(exchangeRow.ToString(), "AfterMaterCount",
                            UserFile.Instance.m_hasExchangeDicContent));

                // Integer ratio of input to output for the row. With BeforeMaterCount 5 and
                // AfterMaterCount 1, make is 5, and spending 15 gives get 3. If BeforeMaterCount
                // is smaller than AfterMaterCount, make is 0 and the next division throws into the
                // catch.
                int make = beforeCount/afterCount;
                int get = advBeforeNum/make;

                // Checked before any count changes, so a capped trade spends nothing. The indexer
                // throws for a resultId missing from the owned table, which also leads to the
                // catch.
                if (materialDic[resultId] + get > MaterialControl.upperLimitNumber)
                {
                    breakIt = true;
                    LoadResourceController.ShowOverUpperLimitText();
                    return;
                }

                // Counts are written and SaveData is called before any visual step, so an
                // exception in the effects still reaches the catch with the trade already
                // recorded.
                int oldCount = materialDic[selectedMatId.ToString()];
                newCount = oldCount - advBeforeNum;
                materialControl.AddData(selectedMatId, newCount);
                materialControl.AddData(resultId, materialDic[resultId] + get);
                allNum = materialDic[resultId];
                materialControl.SaveData();

                goLeft = GameObject.FindGameObjectWithTag("LeftItemMater");

                // Activated before the advRight lookup, because FindGameObjectWithTag skips
                // inactive objects.
                rightAdvMater.SetActive(true);
                var imgName =
                    UserFile.Instance.ReadString(resultId, "IconName",
                        UserFile.Instance.m_hasGoodsDicContent);

                var advIcon = GameObject.FindGameObjectWithTag("advRight");
                if (rightAdvMater != null)
                {
                    Transform numObj =
                        rightAdvMater.transform.FindChild("mater")
                            .transform.FindChild("numBg")
                            .transform.FindChild("num");
                    SpriteText numText = numObj.GetComponent<SpriteText>();
                    // The right count shows how many result items this trade gives, get.
                    numText.Text = get.ToString();
                }

                advIcon.renderer.material.mainTexture =
                    (Texture) Resources.Load("MatTexture/" + imgName);
                // The result icon gets translucenceColor, the same tint MakeRightMater gives the R
                // preview icon.
                advIcon.renderer.material.color = translucenceColor;

                int rank = int.Parse(UserFile.Instance.ReadString(resultId, "Rank",
                    UserFile.Instance.m_hasGoodsDicContent));

                string strBgA;

                //根据染料等级显示不同的背景
                if (rank == 1)
                {
                    // Rank 1 maps to white, rank 2 to green, and any other rank to blue.
                    strBgA = "matWhite";
                }
                else if (rank == 2)
                {
                    strBgA = "matGreen";
                }
                else
                {
                    strBgA = "matBlue";
                }
                GameObject resultBg = GameObject.FindGameObjectWithTag("MaterBgR");

                resultBg.renderer.material.mainTexture =
                    (Texture)Resources.Load("MatTexture/" + strBgA);
                // ToBalance is queued to play after LeftToRight finishes.
                Ani.CrossFade("LeftToRight");

                Ani.CrossFadeQueued("ToBalance");

                // Result popup at 1.5 s. Bursts on both sides come at 1.2 s; the right preview,
                // left item and success sound follow at 1.5 s.
                StartCoroutine(ShowGetMatAdc(imgName, strBgA));

                Invoke("MakeBzLfast", 1.2f);
                Invoke("MakeBzR", 1.2f);
                Invoke("DestroyR", 1.5f);
                Invoke("DestroyGoLeft", 1.5f);
                Invoke("ShowAdvSucess", 1.5f);
                HideTiShi();
            }
            catch
            {
                // Reached for an unreadable row, a non-numeric cell, a make of 0 or an id absent
                // from the owned table.
                breakIt = true;
                TiShi.SetActive(true);
                TiShi.GetComponentInChildren<SpriteText>().Text = "暂时没有更高级的素材可以兑换……";
                HideTiShi();
            }
        }
    }

    /// <summary>
    /// Adv version of ShowGet that takes the icon and background as arguments instead of from
    /// fields. After 1.5 s it opens grayMat with the result and adds a getPrefab under tag. It
    /// shrinks matBg to 0.2, grows getMaterIal to 1.5 over 0.5 s, and starts the fade 1 s later
    /// through ChangTouMing.
    /// </summary>
    public System.Collections.IEnumerator ShowGetMatAdc(string advName, string strBgA)
    {
        yield return new WaitForSeconds(1.5f);

        grayMat.SetActive(true);
        grayMat.transform.FindChild("matBg").FindChild("getMater").renderer.material.mainTexture =
            (Texture) Resources.Load("MatTexture/" + advName);
        grayMat.transform.FindChild("matBg").renderer.material.mainTexture =
            (Texture) Resources.Load("MatTexture/" + strBgA);
        var go = Instantiate(getPrefab) as GameObject;
        go.transform.parent = tag.transform;
        go.transform.localPosition = new Vector3(0, 0, -1);

        grayMat.transform.FindChild("matBg").transform.localScale = new Vector3(0.2f, 0.2f, 0);
        AnimationController.instance.DoScaleTo(getMaterIal,
            new Vector3(1.5f, 1.5f, 1), 0.5f, 0,
            null, iTween.EaseType.linear, false);

        Invoke("ChangTouMing", 1f);
    }

    /// <summary>
    /// Success sound, Invoked 1.5 s after an Adv trade.
    /// </summary>
    public void ShowAdvSucess()
    {
        AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_sup_3"));
    }

    /// <summary>
    /// Hides the object tagged ItemAdvRight 1.5 s after an Adv trade; if no active object has that
    /// tag, the call throws.
    /// </summary>
    public void DestroyR()
    {
        GameObject advRight = GameObject.FindGameObjectWithTag("ItemAdvRight");
        advRight.SetActive(false);
    }

    /// <summary>
    /// Same burst as MakeBzLfast but 0.6 s later. MakeStar starts it so the burst lands with
    /// MakeRightMater's 0.6 s reveal.
    /// </summary>
    public System.Collections.IEnumerator MakeBzL()
    {
        yield return new WaitForSeconds(0.6f);
        var go = Instantiate(YellowBz) as GameObject;
        go.transform.parent = leftParent.transform;
        go.transform.localPosition = new Vector3(-0.036f, 0.148f, 1);
    }

    /// <summary>
    /// Burst on the right side at z 5, where the left bursts use z 1.
    /// </summary>
    public void MakeBzR()
    {
        var go = Instantiate(YellowBz) as GameObject;
        go.transform.parent = rightParent.transform;
        go.transform.localPosition = new Vector3(-0.036f, 0.148f, 5);
    }

    public void MakeBzLfast()
    {
        var go = Instantiate(YellowBz) as GameObject;
        go.transform.parent = leftParent.transform;
        go.transform.localPosition = new Vector3(-0.036f, 0.148f, 1);
    }

    /// <summary>
    /// R trade. It runs the same amount checks, ratio, cap check and count writes as DoAdvExchange.
    /// The result is the whole Exchange cell of the row, and unlike the Adv trade no try guards
    /// this block. Its effects use imgNameNewR and strBg, which MakeRightMater set for the current
    /// pick.
    /// </summary>
    public void DoRExchange()
    {
        try
        {
            beforeNum =
                int.Parse(
                    GameObject.FindGameObjectWithTag("leftMaterNum")
                        .GetComponent<SpriteText>()
                        .Text);
        }
        catch
        {
            AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_sup_4"));
            TiShi.SetActive(true);
            TiShi.GetComponentInChildren<SpriteText>().Text = "还没有选择要拿来兑换的素材哦！";
            HideTiShi();
            return;
        }
        if (beforeNum < 5)
        {
            TiShi.SetActive(true);
            TiShi.GetComponentInChildren<SpriteText>().Text = "你没有更多的素材可以兑换啦！";
            AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_sup_4"));
            HideTiShi();
        }
        else
        {
            AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_sup_1"));
            AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_sup_2"));

            int beforeCount =
                int.Parse(
                    UserFile.Instance.ReadString(exchangeRow.ToString(), "BeforeMaterCount",
                        UserFile.Instance.m_hasExchangeDicContent));
            int afterCount =
                int.Parse(
                    UserFile.Instance.ReadString(exchangeRow.ToString(), "AfterMaterCount",
                        UserFile.Instance.m_hasExchangeDicContent));

            // Same ratio as the Adv trade: 5 in and 1 out give make 5, so 10 spent gives get 2.
            int make = beforeCount/afterCount;
            int get = beforeNum/make;

            // Used whole here; the Adv trade splits this cell on ';'.
            resultId = UserFile.Instance.ReadString(exchangeRow.ToString(), "Exchange",
                UserFile.Instance.m_hasExchangeDicContent);

            // The cap check comes before any write, so a capped trade leaves both counts
            // unchanged.
            if (materialDic[resultId] + get > MaterialControl.upperLimitNumber)
            {
                breakIt = true;
                LoadResourceController.ShowOverUpperLimitText();
                return;
            }
            int oldCount = materialDic[selectedMatId.ToString()];
            newCount = oldCount - beforeNum;
            materialControl.AddData(selectedMatId, newCount);
            materialControl.AddData(resultId, materialDic[resultId] + get);
            allNum = materialDic[resultId];
            materialControl.SaveData();
            string imgName =
                UserFile.Instance.ReadString(exchangeRow.ToString(), "AfterMaterName",
                    UserFile.Instance.m_hasExchangeDicContent);
            ////材料兑换效果显示,显示兑换的素材
            Ani.CrossFade("LeftToRight");

            Ani.CrossFadeQueued("ToBalance");
            // At 1.5 s both previews hide with the success sound and ShowGet opens the result; the
            // bursts fire at 1.2 s.
            Invoke("DestroyBalanceMat", 1.5f);

            Invoke("ShowGet", 1.5f);

            Invoke("MakeBzLfast", 1.2f);
            Invoke("MakeBzR", 1.2f);
        }
    }

    /// <summary>
    /// Ends an R trade's preview: plays the success sound, then hides both preview items.
    /// </summary>
    public void DestroyBalanceMat()
    {
        AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_sup_3"));
        leftPrefab.SetActive(false);
        rightPrefab.SetActive(false);
    }

    /// <summary>
    /// R result popup. It takes its icon and background from imgNameNewR and strBg, which the last
    /// R pick in MakeRightMater set. Apart from that it matches ShowGetMatAdc.
    /// </summary>
    public void ShowGet()
    {
        grayMat.SetActive(true);
        grayMat.transform.FindChild("matBg").FindChild("getMater").renderer.material.mainTexture =
            (Texture) Resources.Load("MatTexture/" + imgNameNewR);
        grayMat.transform.FindChild("matBg").renderer.material.mainTexture =
            (Texture) Resources.Load("MatTexture/" + strBg);
        var go = Instantiate(getPrefab) as GameObject;
        go.transform.parent = tag.transform;
        go.transform.localPosition = new Vector3(0, 0, -1);

        grayMat.transform.FindChild("matBg").transform.localScale = new Vector3(0.2f, 0.2f, 0);
        AnimationController.instance.DoScaleTo(getMaterIal,
            new Vector3(1.5f, 1.5f, 1), 0.5f, 0,
            null, iTween.EaseType.linear, false);

        Invoke("ChangTouMing", 1f);
    }

    /// <summary>
    /// Saves the colours of grayMat, its icon and its background, then fades grayMat's alpha to 0
    /// over 1.5 s. SetGrayFalse puts the saved colours back so the next popup starts from them.
    /// SetGrayFalse is both the fade callback and Invoked at 1.6 s.
    /// </summary>
    public void ChangTouMing()
    {
        grayMatColor = grayMat.renderer.material.color;
        iconColor = grayMat.transform.FindChild("matBg").FindChild("getMater").renderer.material.color;
        bgColor = grayMat.transform.FindChild("matBg").renderer.material.color;
        AnimationController.instance.ChangeAlpha(grayMat, 0, 1.5f, 0, SetGrayFalse,
            iTween.EaseType.linear, false);
        Invoke("SetGrayFalse", 1.6f);
    }

    public void SetGrayFalse()
    {
        // GameObject.Find returns only active objects, so the AnimationController object has to be
        // active here; FindChild on its transform reaches the Background child.
        GameObject.Find("AnimationController").transform.FindChild("Background").gameObject.SetActive(false);
        grayMat.renderer.material.color = grayMatColor;
        grayMat.transform.FindChild("matBg").FindChild("getMater").renderer.material.color = iconColor;
        grayMat.transform.FindChild("matBg").renderer.material.color = bgColor;
        grayMat.SetActive(false);
    }

    /// <summary>
    /// Maps a material id to its R exchange row. It scans listArrR in table order and returns the
    /// first row whose ExchangeID cell equals id as text, or −1 if none does. For example, if row 4
    /// holds ExchangeID "12", GetRid(12) returns 4.
    /// </summary>
    public int GetRid(int id)
    {
        for (int j = 0; j < listArrR.Count; j++)
        {
            int row = listArrR[j];
            string match = UserFile.Instance.ReadString(row.ToString(), "ExchangeID",
                UserFile.Instance.m_hasExchangeDicContent);
            if (match == id.ToString())
            {
                return row;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same lookup as GetRid over the Adv rows in listArrAdv.
    /// </summary>
    public int GetADVid(int id)
    {
        for (int j = 0; j < listArrAdv.Count; j++)
        {
            int row = listArrAdv[j];
            string match = UserFile.Instance.ReadString(row.ToString(), "ExchangeID",
                UserFile.Instance.m_hasExchangeDicContent);
            if (match == id.ToString())
            {
                return row;
            }
        }
        return -1;
    }

    /// <summary>
    /// Places a starPrefab under the clicked icon, with a fixed position, tilt and stretch for each
    /// icon name. Any name other than ico1–ico3 gets the fourth set. It then starts the delayed
    /// left burst.
    /// </summary>
    public void MakeStar(IUIObject obj)
    {
        var go = Instantiate(starPrefab) as GameObject;
        go.transform.parent = obj.transform;
        if (obj.name == "ico1")
        {
            go.transform.localPosition =
                new Vector3(488.0704f, 1512.16f, -1.99f);
            go.transform.localRotation =
                Quaternion.Euler(0, 0, 341.77f);
            go.transform.localScale = new Vector3(2.8f, 10.5f, 0);
        }
        else if (obj.name == "ico2")
        {
            go.transform.localPosition =
                new Vector3(-298.5612f, 1492.528f, -1.99f);
            go.transform.localRotation =
                Quaternion.Euler(0, 0, 10.76f);
            go.transform.localScale = new Vector3(2.8f, 10, 0);
        }
        else if (obj.name == "ico3")
        {
            go.transform.localPosition =
                new Vector3(-1086.819f, 1472.227f, -1.99f);
            go.transform.localRotation =
                Quaternion.Euler(0, 0, 36.33858f);
            go.transform.localScale = new Vector3(2.8f, 12, 0);
        }
        else
        {
            go.transform.localPosition =
                new Vector3(-1755.881f, 1385.929f, -1.99f);
            go.transform.localRotation =
                Quaternion.Euler(0, 0, 51.90614f);
            go.transform.localScale = new Vector3(2.8f, 14.5f, 0);
        }
        StartCoroutine(MakeBzL());
    }

    /// <summary>
    /// Handles a click on a slot icon. It reads the owned count from the slot and the material id
    /// from the icon parent's RecordId. A rank-3 material or zero owned only plays a burst and
    /// returns, leaving the pick unchanged. Otherwise it selects the material, adds the star and
    /// burst, slides the left item in if it is hidden, fills both sides 0.6 s later in
    /// MakeRightMater and shows DoEx.
    /// </summary>
    public void MakeItemLeft(IUIObject obj)
    {
        AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_pub_2"));
        ////根据id生成相应的素材图标
        ownedCountText = obj.transform.parent.parent.GetComponentInChildren<SpriteText>().Text;

        int matId = obj.transform.parent.GetComponent<RecordId>().materId;
        int rank = int.Parse(UserFile.Instance.ReadString(matId.ToString(), "Rank",
            UserFile.Instance.m_hasGoodsDicContent));
        ////染料品阶
        if (rank == 3)
        {
            TiShi.SetActive(true);
            TiShi.GetComponentInChildren<SpriteText>().Text = "暂时没有更高级的素材可以兑换……";
            HideTiShi();
            var goS = Instantiate(YellowBz) as GameObject;
            goS.transform.parent = obj.transform;
            goS.transform.localPosition = new Vector3(12.83f, 52.3f, -1.99f);
            return;
        }
        // Saved before the zero-owned return as well, so after such a click previousMatId equals
        // selectedMatId.
        previousMatId = selectedMatId;
        if (int.Parse(ownedCountText) <= 0)
        {
            var goS = Instantiate(YellowBz) as GameObject;
            goS.transform.parent = obj.transform;
            goS.transform.localPosition = new Vector3(12.83f, 52.3f, -1.99f);
            return;
        }

        var go = Instantiate(YellowBz) as GameObject;
        go.transform.parent = obj.transform;
        go.transform.localPosition = new Vector3(12.83f, 52.3f, -1.99f);

        MakeStar(obj);

        selectedMatId = matId;

        iconName = obj.gameObject.GetComponent<UIButton>().renderer.material.mainTexture.name;

        // Ids listed in blueArr or buleRarr turn off the left-side icon refresh for this pick only;
        // any other pick turns it back on.
        isMake = true;
        // Ids in blueArr or buleRarr skip the left-side refresh for this pick only; any other id
        // turns it back on.
        for (int i = 0; i < blueArr.Length; i++)
        {
            if (blueArr[i] == matId)
            {
                isMake = false;
            }
        }
        for (int i = 0; i < buleRarr.Length; i++)
        {
            if (buleRarr[i] == matId)
            {
                isMake = false;
            }
        }
        
        
        // ToLeft plays only while the left item is hidden; a pick made while it is shown just
        // refreshes it.
        if (!leftPrefab.activeInHierarchy)
        {
            Ani.CrossFade("ToLeft");
        }
        StartCoroutine(MakeRightMater(matId, int.Parse(ownedCountText)));

        DoEx.gameObject.SetActive(true);
        // 75/65 is about 1.15; DoExchange shrinks DoEx back to 0 after a trade.
        AnimationController.instance.DoScaleTo(DoEx.gameObject,
            new Vector3(75 / 65.0f, 75 / 65.0f, 1), 0.5f, 0,
            null, iTween.EaseType.linear, true);
    }

    /// <summary>
    /// Runs 0.6 s after a pick. It reveals the left item and, when isMake is set, fills its icon,
    /// rank background and amount. On the R tab it then looks up the exchange row and fills the
    /// right preview. On the Adv tab it only looks up the row and hides any right item. A failed R
    /// lookup, or an Adv pick listed in buleRarr, restores the previous pick and exchangeRow.
    /// </summary>
    public System.Collections.IEnumerator MakeRightMater(int id, int count = 0)
    {
        yield return new WaitForSeconds(0.6f);
        leftPrefab.SetActive(true);
        if (isMake)
        {
            // judgeCount caps Add: with 12 owned, Add raises 5 to 10 but refuses to go to 15.
            judgeCount = count;
            var ico = GameObject.FindGameObjectWithTag("materIco");
            ico.renderer.material.mainTexture =
                (Texture) Resources.Load("MatTexture/" + iconName);

            int rank = int.Parse(UserFile.Instance.ReadString(selectedMatId.ToString(), "Rank",
                UserFile.Instance.m_hasGoodsDicContent));

            //根据染料等级显示不同的背景
            if (rank == 1)
            {
                strBgR = "matWhite";
            }
            else if (rank == 2)
            {
                strBgR = "matGreen";
            }
            else
            {
                strBgR = "matBlue";
            }
            var bg = GameObject.FindGameObjectWithTag("MaterBg");

            bg.renderer.material.mainTexture = (Texture) Resources.Load("MatTexture/" + strBgR);

            // Five is one batch. With at least 5 owned the amount starts at 5 in white; with
            // fewer, the owned count shows in red and DoExchange will refuse it.
            if (count >= 5)
            {
                leftPrefab.GetComponentInChildren<SpriteText>().Text = "5";
                leftPrefab.GetComponentInChildren<SpriteText>().Color = Color.white;
            }
            else
            {
                leftPrefab.GetComponentInChildren<SpriteText>().Text = count.ToString();
                leftPrefab.GetComponentInChildren<SpriteText>().Color = Color.red;
            }
        }


        if (type == ExchangeType.RExchange)
        {
            ////根据id判断新素材
            WenHao.SetActive(false);
            try
            {
                // From here on, a row or goods entry that cannot be read throws into the catch.
                exchangeRow = GetRid(id);
                string lastId = UserFile.Instance.ReadString(exchangeRow.ToString(), "Exchange",
                    UserFile.Instance.m_hasExchangeDicContent);

                imgNameNewR = UserFile.Instance.ReadString(lastId, "IconName",
                    UserFile.Instance.m_hasGoodsDicContent);
                ////兑换出的图片

                rightPrefab.SetActive(true);
                var ico = GameObject.FindGameObjectWithTag("materIcoR");
                ico.renderer.material.mainTexture =
                    (Texture) Resources.Load("MatTexture/" + imgNameNewR);
                ico.renderer.material.color = translucenceColor;

                int rank = int.Parse(UserFile.Instance.ReadString(lastId, "Rank",
                    UserFile.Instance.m_hasGoodsDicContent));

                //根据染料等级显示不同的背景
                if (rank == 1)
                {
                    strBg = "matWhite";
                }
                else if (rank == 2)
                {
                    strBg = "matGreen";
                }
                else
                {
                    strBg = "matBlue";
                }
                var bg = GameObject.FindGameObjectWithTag("MaterBgR");

                bg.renderer.material.mainTexture =
                    (Texture) Resources.Load("MatTexture/" + strBg);

                MakeBzR();
                // The pick becomes usable only once the whole preview is set up.
                canExchange = true;

                Transform numObj =
                    rightPrefab.transform.FindChild("mater")
                        .transform.FindChild("numBg")
                        .transform.FindChild("num");
                SpriteText numText = numObj.GetComponent<SpriteText>();

                // The preview starts at one batch: 1 when the left amount starts at 5, otherwise
                // 0. Add and TakeOut later set it to amount/5.
                if (count >= 5)
                {
                    numText.Text = "1";
                }
                else
                {
                    numText.Text = "0";
                }
            }
            catch
            {
                // Rolls back to the previous pick. Whether rightParent has any child decides if
                // that pick is looked up as an R row or an Adv row.
                canExchange = false;
                selectedMatId = previousMatId;
                if (rightParent.transform.childCount > 0)
                {
                    exchangeRow = GetRid(previousMatId);
                }
                else
                {
                    exchangeRow = GetADVid(previousMatId);
                }
                TiShi.SetActive(true);
                AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_sup_4"));
                TiShi.GetComponentInChildren<SpriteText>().Text = "暂时没有更高级的素材可以兑换……";
                HideTiShi();
            }
        }
        else if (type == ExchangeType.AdvExchange)
        {
            ////根据id判断新素材
            WenHao.SetActive(true);
            // The Adv result is drawn only when the trade runs, so only the row is needed now;
            // WenHao is shown and any right item hidden.
            exchangeRow = GetADVid(id);
            if (exchangeRow != -1)
            {
                // The try absorbs the null returned when no active RightItemMater exists.
                try
                {
                    GameObject rightItem = GameObject.FindGameObjectWithTag("RightItemMater");
                    rightItem.SetActive(false);
                }
                catch
                {
                }
            }

            // Set before the buleRarr check, which only rolls back the selection and exchangeRow
            // and shows a prompt.
            canExchange = true;
            for (int i = 0; i < buleRarr.Length; i++)
            {
                if (buleRarr[i] == id)
                {
                    selectedMatId = previousMatId;
                    if (rightParent.transform.childCount > 0)
                    {
                        exchangeRow = GetRid(previousMatId);
                    }
                    else
                    {
                        exchangeRow = GetADVid(previousMatId);
                    }

                    TiShi.SetActive(true);
                    AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_sup_4"));
                    TiShi.GetComponentInChildren<SpriteText>().Text = "暂时没有更高级的素材可以兑换……";
                    HideTiShi();
                }
            }
        }
    }

    /// <summary>
    /// Lowers the left amount by 5 but never to 0 or below: 10 becomes 5, and 5 stays 5. The right
    /// count follows as amount/5. The empty catch covers a missing leftMaterNum item or non-numeric
    /// text.
    /// </summary>
    public void TakeOut(IUIObject obj)
    {
        AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_pub_2"));
        try
        {
            amountText = GameObject.FindGameObjectWithTag("leftMaterNum").GetComponent<SpriteText>();
            if (int.Parse(amountText.Text) - 5 <= 0)
            {
                return;
            }
            int amount = int.Parse(amountText.Text) - 5;
            amountText.Text = amount.ToString();

            GameObject go = GameObject.FindGameObjectWithTag("RightItemMater");
            if (go != null)
            {
                Transform numObj = go.transform.FindChild("mater").transform.FindChild("numBg").transform.FindChild("num");
                SpriteText numSt = numObj.GetComponent<SpriteText>();
                numSt.Text = (int.Parse(amountText.Text)/5).ToString();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Raises the left amount by 5 while it stays within judgeCount, and shows a prompt when
    /// another 5 would exceed it. The right count follows as amount/5, so 15 shows 3. It uses the
    /// same empty catch as TakeOut.
    /// </summary>
    public void Add(IUIObject obj)
    {
        AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_pub_2"));
        try
        {
            amountText = GameObject.FindGameObjectWithTag("leftMaterNum").GetComponent<SpriteText>();
            if (int.Parse(amountText.Text) + 5 > judgeCount)
            {
                TiShi.SetActive(true);
                TiShi.GetComponentInChildren<SpriteText>().Text = "你没有更多的素材可以兑换啦！";
                HideTiShi();
                return;
            }
            int amount = int.Parse(amountText.Text) + 5;
            amountText.Text = amount.ToString();
            GameObject go = GameObject.FindGameObjectWithTag("RightItemMater");
            if (go != null)
            {
                Transform numObj = go.transform.FindChild("mater").transform.FindChild("numBg").transform.FindChild("num");
                SpriteText numSt = numObj.GetComponent<SpriteText>();
                numSt.Text = (int.Parse(amountText.Text)/5).ToString();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Return button. It starts the door close and swaps panels in the completion callback, and
    /// also calls CutControl's SetDisabled for the Welfare button type.
    /// </summary>
    public void HideEx(IUIObject obj)
    {
        AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_pub_2"));
        DoorController.instance.CloseDoor(OnCompelete_HideEx);
        CutControl.instance.SetDisabled(EnumController.BtnType.Welfare);
    }

    /// <summary>
    /// Door-close callback: hides this panel and shows mainWelfare.
    /// </summary>
    public void OnCompelete_HideEx()
    {
        ExPanel.SetActive(false);
        mainWelfare.SetActive(true);
    }

    /// <summary>
    /// R tab. It resets paging to page 1 of rArray and swaps the tab textures. The slots animate
    /// behind a 0.5 s overlay only when coming from the Adv tab or after a right-arrow click.
    /// </summary>
    public void ClickRMater(IUIObject obj)
    {
        startIndex = 0;
        biaoshi = 0;
        isLastIndex = false;
        AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_pub_2"));

        Index = 1;
        type = ExchangeType.RExchange;
        JudgeIndex(Index);
        RButton.renderer.material.mainTexture = (Texture) Resources.Load("MatTexture/UI034_3");
        AdvButton.renderer.material.mainTexture = (Texture) Resources.Load("MatTexture/UI034_4");
        if (!isInR)
        {
            Chnage();
            zheZhao.SetActive(true);
            Invoke("SetZheZhaoFalse", 0.5f);
            isInR = true;
            isInAdv = false;
        }
    }

    /// <summary>
    /// Adv tab, mirroring ClickRMater with advArray and the swapped textures.
    /// </summary>
    public void ClickAdvMater(IUIObject obj)
    {
        startIndex = 0;
        biaoshi = 0;
        isLastIndex = false;
        AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_pub_2"));

        Index = 1;
        type = ExchangeType.AdvExchange;
        JudgeIndex(Index);
        RButton.renderer.material.mainTexture = (Texture) Resources.Load("MatTexture/UI034_4");
        AdvButton.renderer.material.mainTexture = (Texture) Resources.Load("MatTexture/UI034_3");
        if (!isInAdv)
        {
            Chnage();
            zheZhao.SetActive(true);
            Invoke("SetZheZhaoFalse", 0.5f);
            isInAdv = true;
            isInR = false;
        }
    }

    /// <summary>
    /// Hides the left item and destroys the right one. If no active left item exists, the first
    /// call throws and the catch also skips the Destroy.
    /// </summary>
    public void DestroyMat()
    {
        try
        {
            GameObject goLeft = GameObject.FindGameObjectWithTag("LeftItemMater");
            GameObject goRight = GameObject.FindGameObjectWithTag("RightItemMater");
            goLeft.SetActive(false);
            Destroy(goRight);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Left arrow. On page 1 (startIndex 0) only the sound plays. Otherwise it steps back one page
    /// and replays the slot animation behind a 0.5 s overlay. Clearing biaoshi and isLastIndex
    /// first lets Chnage animate every shown slot.
    /// </summary>
    public void BtnLeftBeClick(IUIObject obj)
    {
        biaoshi = 0;

        AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_pub_2"));
        isLastIndex = false;
        if (startIndex == 0)
        {
            return;
        }
        if (Index > 1)
        {
            Index--;
            JudgeIndex(Index);
        }
        Chnage();
        zheZhao.SetActive(true);
        Invoke("SetZheZhaoFalse", 0.5f);
    }

    /// <summary>
    /// Right arrow. It advances Index and redraws. If the new page fills no slot, JudgeIndex steps
    /// back to the previous page and sets biaoshi so that Chnage skips the animation. Both tab
    /// flags are then cleared.
    /// </summary>
    public void BtnRightBeClick(IUIObject obj)
    {
        AudioManager.Instance.Play((AudioClip) Resources.Load("Music/sound_pub_2"));
        isLastIndex = false;
        if (!isLastIndex)
        {
            Index++;
            JudgeIndex(Index);
        }

        Chnage();
        zheZhao.SetActive(true);
        Invoke("SetZheZhaoFalse", 0.5f);
        isInR = false;
        isInAdv = false;
    }

    /// <summary>
    /// Slot pop animation. Each active slot's x and y are set to 0.8, then DoScale is called with
    /// 0.3 on every axis for 0.2 s, with delays of 0, 0.06, 0.12 and 0.18 s. When isLastIndex is
    /// set, slots 2–4 are skipped and slot 1 animates only while biaoshi is 2 or less.
    /// </summary>
    public void Chnage()
    {
        if (mater1.activeInHierarchy)
        {
            if (biaoshi <= 2)
            {
                mater1.transform.localScale = new Vector3(0.8f, 0.8f, mater1.transform.localScale.z);
                AnimationController.instance.DoScale(mater1,
                    new Vector3(30 / 100.0f, 30 / 100.0f, 30 / 100.0f), 0.2f, 0, null, changeType, true);
            }
            else if (!isLastIndex)
            {
                mater1.transform.localScale = new Vector3(0.8f, 0.8f, mater1.transform.localScale.z);
                AnimationController.instance.DoScale(mater1,
                    new Vector3(30 / 100.0f, 30 / 100.0f, 30 / 100.0f), 0.2f, 0, null, changeType, true);
            }
        }

        if (mater2.activeInHierarchy && !isLastIndex)
        {
            mater2.transform.localScale = new Vector3(0.8f, 0.8f, mater2.transform.localScale.z);
            AnimationController.instance.DoScale(mater2,
                new Vector3(30 / 100.0f, 30 / 100.0f, 30 / 100.0f), 0.2f, 0.06f, null, changeType, true);
        }

        if (mater3.activeInHierarchy && !isLastIndex)
        {
            mater3.transform.localScale = new Vector3(0.8f, 0.8f, mater3.transform.localScale.z);
            AnimationController.instance.DoScale(mater3,
                new Vector3(30 / 100.0f, 30 / 100.0f, 30 / 100.0f), 0.2f, 0.12f, null, changeType, true);
        }

        if (mater4.activeInHierarchy && !isLastIndex)
        {
            mater4.transform.localScale = new Vector3(0.8f, 0.8f, mater4.transform.localScale.z);
            AnimationController.instance.DoScale(mater4,
                new Vector3(30 / 100.0f, 30 / 100.0f, 30 / 100.0f), 0.2f, 0.18f, null, changeType, true);
        }
    }

    /// <summary>
    /// Draws one page of the current tab's array into the four slots. All slots are shown and
    /// tagged autoMater first. Each filled slot gets its icon, rank background, owned count and
    /// RecordId id, and is retagged haveMake. When an exception stops the loop, the catch hides the
    /// slots still tagged autoMater. With 6 ids, page 2 fills slots 1–2 from indexes 4–5 and hides
    /// slots 3–4.
    /// </summary>
    public void JudgeIndex(int index)
    {
        int[] pArray;
        if (type == ExchangeType.AdvExchange)
        {
            pArray = advArray;
        }
        else
        {
            pArray = rArray;
        }

        mater1.SetActive(true);
        mater2.SetActive(true);
        mater3.SetActive(true);
        mater4.SetActive(true);

        mater1.tag = "autoMater";
        mater2.tag = "autoMater";
        mater3.tag = "autoMater";
        mater4.tag = "autoMater";

        int time = 0;

        // Page 1 covers indexes 0–3, and page 2 covers 4–7.
        startIndex = index * numInIndex - numInIndex;
        int endIndex = index * numInIndex;


        try
        {
            for (int i = startIndex; i < endIndex; i++)
            {
                int matId = pArray[i];
                time++;
                string imgName = UserFile.Instance.ReadString(matId.ToString(),
                    "IconName", UserFile.Instance.m_hasGoodsDicContent);
                ////兑换出的图片
                int rank = int.Parse(UserFile.Instance.ReadString(matId.ToString(), "Rank",
                    UserFile.Instance.m_hasGoodsDicContent));
                ////染料品阶

                string strBg;

                //根据染料等级显示不同的背景
                if (rank == 1)
                {
                    strBg = "matWhite";
                }
                else if (rank == 2)
                {
                    strBg = "matGreen";
                }
                else
                {
                    strBg = "matBlue";
                }

                // The indexer throws for an id missing from the owned table, which also ends the
                // page in the catch.
                var numInMater = materialDic[matId.ToString()];
                // time counts the entries drawn so far and selects the slot, 1 to 4.
                switch (time)
                {
                    case 1:
                        mater1.transform.FindChild("mater").FindChild("ico1").renderer.material.mainTexture =
                            (Texture) Resources.Load(("MatTexture/" + imgName));
                        mater1.transform.FindChild("mater")
                            .FindChild("MaterBg")
                            .renderer.material.mainTexture =
                            (Texture) Resources.Load(("MatTexture/" + strBg));
                        mater1.tag = "haveMake";
                        mater1.transform.FindChild("mater")
                            .FindChild("numBg")
                            .FindChild("num")
                            .GetComponent<SpriteText>()
                            .Text = numInMater.ToString();
                        RecordId rId = mater1.transform.FindChild("mater").GetComponent<RecordId>();
                        rId.materId = matId;
                        break;
                    case 2:
                        mater2.transform.FindChild("mater").FindChild("ico2").renderer.material.mainTexture =
                            (Texture) Resources.Load(("MatTexture/" + imgName));
                        mater2.transform.FindChild("mater")
                            .FindChild("MaterBg")
                            .renderer.material.mainTexture =
                            (Texture) Resources.Load(("MatTexture/" + strBg));
                        mater2.tag = "haveMake";
                        mater2.transform.FindChild("mater")
                            .FindChild("numBg")
                            .FindChild("num")
                            .GetComponent<SpriteText>()
                            .Text = numInMater.ToString();
                        RecordId rId1 = mater2.transform.FindChild("mater").GetComponent<RecordId>();
                        rId1.materId = matId;
                        break;
                    case 3:
                        mater3.transform.FindChild("mater").FindChild("ico3").renderer.material.mainTexture =
                            (Texture) Resources.Load(("MatTexture/" + imgName));
                        mater3.transform.FindChild("mater")
                            .FindChild("MaterBg")
                            .renderer.material.mainTexture =
                            (Texture) Resources.Load(("MatTexture/" + strBg));
                        mater3.tag = "haveMake";
                        mater3.transform.FindChild("mater")
                            .FindChild("numBg")
                            .FindChild("num")
                            .GetComponent<SpriteText>()
                            .Text = numInMater.ToString();
                        RecordId rId2 = mater3.transform.FindChild("mater").GetComponent<RecordId>();
                        rId2.materId = matId;
                        break;
                    case 4:
                        mater4.transform.FindChild("mater").FindChild("ico4").renderer.material.mainTexture =
                            (Texture) Resources.Load(("MatTexture/" + imgName));
                        mater4.transform.FindChild("mater")
                            .FindChild("MaterBg")
                            .renderer.material.mainTexture =
                            (Texture) Resources.Load(("MatTexture/" + strBg));
                        mater4.tag = "haveMake";
                        mater4.transform.FindChild("mater")
                            .FindChild("numBg")
                            .FindChild("num")
                            .GetComponent<SpriteText>()
                            .Text = numInMater.ToString();
                        RecordId rId3 = mater4.transform.FindChild("mater").GetComponent<RecordId>();
                        rId3.materId = matId;
                        break;
                    default:
                        break;
                }
            }
        }
        catch
        {
            // Any exception marks this as the last page, whether from the array running out or
            // from a missing icon, rank or count.
            isLastIndex = true;
            GameObject[] goArray = GameObject.FindGameObjectsWithTag("autoMater");
            for (int i = 0; i < goArray.Length; i++)
            {
                goArray[i].SetActive(false);
            }
            GameObject[] goArray2 = GameObject.FindGameObjectsWithTag("haveMake");
            if (goArray2.Length == 0 && index > 1)
            {
                // No slot on this page was filled, so step back and redraw the previous page;
                // Index is lowered to match and biaoshi is forced so the later slot animation is
                // skipped. Page 1 has no page before it, so an empty first page stays empty.
                JudgeIndex(index - 1);
                Index--;
                biaoshi = 3;
            }

            // Counts each page draw that hit an exception; after the step-back above it becomes 4,
            // above Chnage's limit of 2.
            biaoshi++;
        }
    }
}
