/*
 * Builds the team-arrangement screen: a row of small team icons placed on slot nodes, and a
 * horizontal scroll of owned characters loaded from SaveManager. Two pointer flows edit the team:
 * an arrange drag moves an existing icon to reorder it or, released outside, removes it; a select
 * drag carries a floating preview from a scroll page into the row, inserting a placeholder (null
 * icon, id -1) under the hovered slot, or with ten members replacing the hovered one.
 * m_CharacterIconList and m_CharacterIdArrangeList are parallel lists kept index for index, and
 * index i animates toward m_CharacterListNode[i]. Awake must run before Init, whose coroutine
 * fills the scroll pages a frame later; UpdateView drives animation and highlighting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TeamView : MonoBehaviour
{
    /// <summary>
    /// Set on the first drag event of a team icon, not on pointer down, so a plain click never
    /// counts as an arrange drag.
    /// </summary>
    private bool m_IsArrangeDraging = false;
    /// <summary>
    /// Icon under the pointer during an arrange drag; UpdateView skips it so it follows the pointer
    /// instead of sliding to its slot.
    /// </summary>
    private GameObject m_HoldObject = null;
    /// <summary>
    /// Sum of remaining icon-to-slot distances from the last UpdateView pass; above zero means
    /// icons are still sliding, and hover reordering is ignored. Setting it to 1.0 forces another
    /// animation pass after a removal.
    /// </summary>
    private float m_DistanceWithTarget = 0.0f;

    /// <summary>
    /// Floating preview that follows the pointer during a select drag; shown and hidden through its
    /// parent's active state.
    /// </summary>
    public TeamDragCharacter m_TempCharacterObject;

    private bool m_IsSelectDraging = false;

    // 윈도우
    public Button HintWindow;
    public Text HintText;

    // 캐릭터 설명창
    public Button m_btnCharacterInstruction;
    public Text m_btnCharacterInstructionText;
    public GameObject m_IstructionWindow;
    public Text m_IstructionWindowTitle;
    public Text m_IstructionWindowText;
    public Image m_IstructionWindowIcon;
    public Button m_btnCloseInstruction;

    /// <summary>
    /// Slot positions: the icon at list index i slides toward node i, so this needs at least as
    /// many entries as the team list.
    /// </summary>
    public Transform[] m_CharacterListNode;
    public Transform m_CharacterIcon_Parent;
    public Transform m_CharacterIcon_SelectParent;
    /// <summary>
    /// Template for new team icons; its sprite and cost text are set before each Instantiate so the
    /// clone carries them.
    /// </summary>
    public TeamDragItem m_CharacterIcon;
    public TeamDropBlock m_CharacterSettingArea;
    public TeamNoDropBlock m_CharacterThrowArea;
    public HorizontialScrollController_InstanceButtonType horizontalScrollController;

    // 선택한 캐릭터 위치
    private int m_CurrentIconListIndex = 0;
    // 선택한 캐릭터 ID
    public int m_CurrentId { get; private set; }

    /// <summary>
    /// Character ids in scroll page order, so page index n maps to m_CharacterIdSelectList[n].
    /// </summary>
    public List<int> m_CharacterIdSelectList = new List<int>();
    /// <summary>
    /// Stays -1 until the first RenewSelectItem, and RenewSelectItem does nothing when passed -1.
    /// </summary>
    private int m_CurrentSelectCharacterPageIndex = -1;

    /// <summary>
    /// Team ids index for index with m_CharacterIconList; -1 marks a placeholder slot whose icon
    /// entry is null.
    /// </summary>
    public List<int> m_CharacterIdArrangeList = new List<int>();
    public List<GameObject> m_CharacterIconList = new List<GameObject>();
    /// <summary>
    /// Index in m_CharacterIconList whose highlight circle is on, or -1 when none is.
    /// </summary>
    private int m_HighlightIndex = -1;

    [HideInInspector]
    public List<int> m_TeamIdDataList = new List<int>();
    /// <summary>
    /// Owned characters, id to level; SortedDictionary enumerates by ascending id, which fixes the
    /// page order.
    /// </summary>
    public SortedDictionary<int, int> m_UserCharacterData = new SortedDictionary<int, int>();

    /// <summary>
    /// True once a select drag has inserted a placeholder, so later hovers move it and a drop or
    /// cancel replaces or removes it, even when the list then holds ten entries.
    /// </summary>
    private bool m_IsTemp = false;


    // 캐릭터가 가진 어트리뷰트
    private IAttrFactory m_AttrFactory = null;
    // 공유 어셋이 가진 어트리뷰트
    private IAssetFactory m_AssetFactory = null;

    // 팀 화면 캐릭터 설명
    public Text _textCharacterInfo1;
    public Text _textCharacterInfo2;
    

    /// <summary>
    /// Loads saved data and sets the scroll view's button count to the number of owned characters;
    /// Init reads m_TeamIdDataList, so this must run first.
    /// </summary>
    void Awake()
    {
        m_UserCharacterData = SaveManager.GetUserCharacterData();
        m_TeamIdDataList = SaveManager.GetUserTeamData();

        horizontalScrollController._viewType._ButtonCount = m_UserCharacterData.Count;


        //캐릭터 스크롤시 호출하는 이벤트
        horizontalScrollController._onScroll += IsScroll;

        m_TempCharacterObject.ScaleNFadeOutItemUI();

        InitViewWithMlText(); // 팀편성창 텍스트 Ml 적용

    }

    void InitViewWithMlText()
    {
        string mlText_teamHelp = UnityMyMultiLanguage.MLManager.Texts.MAIN_TEAM_CHARACTER_HELP;
        _textCharacterInfo1.text = mlText_teamHelp;
        _textCharacterInfo2.text = mlText_teamHelp;

        HintText.text = UnityMyMultiLanguage.MLManager.Texts.GAMEPLAY_ASK_TEAM_SETTING;
    }

    void IsScroll()
    {
    }

    /// <summary>
    /// Each call refreshes drop-area raycasts and the page highlight, then slides icons toward
    /// their nodes by at most 200 local units. Distance is summed before moving, so a single icon
    /// 500 away records 500, 300 and 100 on three passes and arrives on the third; a fourth pass
    /// records 0, after which calls return early while no drag is active.
    /// </summary>
    public void UpdateView()
    {
        DragState();
        UpdateRenewSelectItem();

        if (!m_IsArrangeDraging && !m_IsSelectDraging && m_DistanceWithTarget <= 0.0f)
        {
            return;
        }
        m_DistanceWithTarget = 0.0f;

        for (int i = 0; i < m_CharacterIconList.Count; ++i)
        {
            // Placeholders are null and the held icon follows the pointer, so neither is moved.
            if (m_CharacterIconList[i] == m_HoldObject || m_CharacterIconList[i] == null)
            {
                continue;
            }
            m_DistanceWithTarget += Vector3.Distance(m_CharacterIconList[i].transform.localPosition, m_CharacterListNode[i].localPosition);
            m_CharacterIconList[i].transform.localPosition = Vector3.MoveTowards(m_CharacterIconList[i].transform.localPosition, m_CharacterListNode[i].localPosition, 200.0f);
        }
    }

    /// <summary>
    /// Needs Awake's data; creates one icon per saved team id in slot order, then leaves scroll
    /// page setup to the coroutine.
    /// </summary>
    public void Init()
    {
        m_AttrFactory = FactoryManager.GetAttrFactory();
        m_AssetFactory = FactoryManager.GetAssetFactory();

        // The team area's drop event adds or snaps icons, and its pointer-enter event resizes the
        // select-drag preview.
        m_CharacterSettingArea.DropHandler = ArrangeDropAreaHandler;
        m_CharacterSettingArea.EnterHandler = SelectPointerEnterDropAreaHandler;

        for (int i = 0; i < m_TeamIdDataList.Count; ++i)
        {
            int cost;
            string infoName, infoSprite, spriteMultiName;
            SetPlayerInfoAttr(m_TeamIdDataList[i], out cost, out infoName, out infoSprite, out spriteMultiName);

            // The template is configured first because CreateTeamDragItemObject clones it.
            m_CharacterIcon.m_CharacterItemImage.sprite = m_AssetFactory.LoadSprite(infoSprite, spriteMultiName);
            m_CharacterIcon.m_CharacterItemText.text = cost.ToString();

            GameObject characterObejct = CreateTeamDragItemObject(i);
            m_CharacterIconList.Add(characterObejct);
            m_CharacterIdArrangeList.Add(m_TeamIdDataList[i]);
        }

        StartCoroutine(InitViewWaiting());

    }
    /// <summary>
    /// Yielding any non-null value, here a bool, resumes the coroutine on the next frame, and only
    /// then is the pages array read. Page i receives the i-th owned character by ascending id, so
    /// there must be at least as many pages as characters.
    /// </summary>
    IEnumerator InitViewWaiting()
    {
        yield return !(horizontalScrollController._viewType._pages.Length == 0);

        int i = 0;

        foreach (KeyValuePair<int, int> item in m_UserCharacterData)
        {
            TeamDragCharacter characterObject = horizontalScrollController._viewType._pages[i].GetComponentInChildren<TeamDragCharacter>();

            int id = item.Key;
            int level = item.Value;

            int cost;
            string infoName, infoSprite, spriteMultiName;
            SetPlayerInfoAttr(id, out cost, out infoName, out infoSprite, out spriteMultiName);

            Sprite sprite = m_AssetFactory.LoadSprite(infoSprite, spriteMultiName);

            characterObject.m_ScrollController = horizontalScrollController;
            characterObject.SetData(id, infoName, level, cost, sprite);
            characterObject.OnPointerPressHandler = SelectPointerDownHandler;
            characterObject.OnPointerUpHandler = SelectPointerUpHandler;
            characterObject.OnBeginDragHandler = SelectPointerBegineDragHandler;
            characterObject.OnDragHandler = SelectPointerDragHandler;
            // Characters already on the team cannot be picked from their page.
            characterObject.m_CharacterItemImage.raycastTarget = !m_CharacterIdArrangeList.Contains(id);
            i++;
            m_CharacterIdSelectList.Add(id);
        }

        RenewSelectItem(horizontalScrollController.GetCurrentIndex());
    }

    /// <summary>
    /// The cost is cast to int, dropping any fraction.
    /// </summary>
    private void SetPlayerInfoAttr(int id, out int cost, out string infoName, out string infoSprite, out string spriteMultiName)
    {
        PlayerInfoAttr characterAttr = m_AttrFactory.GetPlayerInfoAttr(id);
        cost = (int)characterAttr.GetCost();
        infoName = characterAttr.GetName();
        infoSprite = characterAttr.GetSpriteName();
        spriteMultiName = characterAttr.GetSpriteParentName(); 
    }

    /// <summary>
    /// Indexes past the end clamp to the last node: with 10 nodes, index 10 gives 9. Callers that
    /// append pass the current list count and move the icon afterwards when a slot is already
    /// known.
    /// </summary>
    public GameObject CreateTeamDragItemObject(int positionIndex)
    {
        positionIndex = positionIndex >= m_CharacterListNode.Length ? m_CharacterListNode.Length - 1 : positionIndex;
      
        GameObject localObject = Instantiate(m_CharacterIcon.gameObject, m_CharacterListNode[positionIndex].position, Quaternion.identity, m_CharacterIcon_Parent);
        TeamDragItem dragItem = localObject.GetComponent<TeamDragItem>();
        dragItem.OnDragHandler = ArrangeDragSmallItemHandler;
        dragItem.OnPointerEnterHandler = ArrangePointerEnterHandler;
        dragItem.OnPointerDownHandler = ArrangePointerDownHandler;
        dragItem.OnPointerUpHandler = ArrangePointerUpHandler;
        dragItem.OnDropHandler = ArrangeDropSmallItemHandler;
        return localObject;
    }

    /// <summary>
    /// Drop and throw areas take raycasts only while either kind of drag is active, so they do not
    /// catch pointer events otherwise.
    /// </summary>
    public void DragState()
    {
        if (m_IsArrangeDraging)
        {
            m_CharacterSettingArea.m_Image.raycastTarget = true;
            m_CharacterThrowArea.m_Image.raycastTarget = true;
        }
        else
        {
            m_CharacterSettingArea.m_Image.raycastTarget = m_IsSelectDraging;
            m_CharacterThrowArea.m_Image.raycastTarget = m_IsSelectDraging;
        }
    }

    /// <summary>
    /// Hovering is ignored until UpdateView has brought every icon to its node, so indexes do not
    /// shift during an animation.
    /// </summary>
    public void ArrangePointerEnterHandler(GameObject gObject)
    {
        if (m_DistanceWithTarget > 0.0f)
        {
            return;
        }

        SmallCharacterItemArrrage(gObject);
        SelectCharacterArrrage(gObject);

        if (m_IsSelectDraging && m_TempCharacterObject.transform.parent.gameObject.activeSelf)
        {
            m_TempCharacterObject.DragScaleSmall();
        }
    }

    /// <summary>
    /// With room or an existing placeholder, moves the placeholder to the hovered index; the first
    /// hover after SelectPointerDownHandler finds index -1 and only inserts. Example: team [A,B,C],
    /// hovering B inserts at 1 giving [A,null,B,C]; then hovering C (found at 3) removes index 1
    /// and inserts at 3, giving [A,B,C,null]. With ten members and no placeholder it only records
    /// the hovered index, which ArrangeDropSmallItemHandler then replaces.
    /// </summary>
    private void SelectCharacterArrrage(GameObject gObject)
    {
        if (!m_IsSelectDraging)
        {
            return;
        }

        int hoveredIndex = m_CharacterIconList.IndexOf(gObject);

        if (m_CharacterIdArrangeList.Count != 10 || m_IsTemp)
        {
            if (m_CurrentIconListIndex == hoveredIndex)
            {
                return;
            }

            if (m_CurrentIconListIndex >= 0)
            {
                m_CharacterIconList.RemoveAt(m_CurrentIconListIndex);
                m_CharacterIdArrangeList.RemoveAt(m_CurrentIconListIndex);
            }

            m_CharacterIconList.Insert(hoveredIndex, null);
            m_CharacterIdArrangeList.Insert(hoveredIndex, -1);

            m_IsTemp = true;
        }
        m_CurrentIconListIndex = hoveredIndex;
    }

    /// <summary>
    /// Moves the held icon and its id together so the parallel lists stay aligned. The hovered
    /// index is taken before removal, so moving forward lands after the target and backward before
    /// it: holding A in [A,B,C,D] over C gives [B,C,A,D]; holding D over B gives [A,D,B,C].
    /// </summary>
    private void SmallCharacterItemArrrage(GameObject gObject)
    {
        if (!m_IsArrangeDraging)
        {
            return;
        }

        int hoveredIndex = m_CharacterIconList.IndexOf(gObject);

        if (m_CurrentIconListIndex == hoveredIndex)
        {
            return;
        }

        m_HoldObject = m_CharacterIconList[m_CurrentIconListIndex];
        m_CurrentId = m_CharacterIdArrangeList[m_CurrentIconListIndex];

        m_CharacterIconList.RemoveAt(m_CurrentIconListIndex);
        m_CharacterIdArrangeList.RemoveAt(m_CurrentIconListIndex);

        m_CharacterIconList.Insert(hoveredIndex, m_HoldObject);
        m_CharacterIdArrangeList.Insert(hoveredIndex, m_CurrentId);

        m_CurrentIconListIndex = hoveredIndex;
    }

    /// <summary>
    /// Records the pressed icon as held and reparents it under m_CharacterIcon_SelectParent;
    /// ArrangePointerUpHandler moves it back.
    /// </summary>
    public void ArrangePointerDownHandler(GameObject gObject)
    {
        m_CurrentIconListIndex = m_CharacterIconList.IndexOf(gObject);
        m_HoldObject = gObject;
        m_CurrentId = m_CharacterIdArrangeList[m_CurrentIconListIndex];

        gObject.transform.SetParent(m_CharacterIcon_SelectParent);
        m_IsTemp = false;
    }

    public void ArrangePointerUpHandler(GameObject gObject)
    {

        m_CharacterIconList[m_CurrentIconListIndex].transform.SetParent(m_CharacterIcon_Parent);

        // When the topmost UI hit is the team area or another icon, a drop handler completes the
        // action, so this returns. Nothing hit yields a default result whose gameObject is null.
        GameObject clickObject = IsPointerOverUIObject(Input.mousePosition).gameObject;
        if (clickObject != null && (clickObject.GetComponent<TeamDropBlock>() != null || clickObject.GetComponent<TeamDragItem>() != null))
        {
            return;
        }

        // An arrange drag released elsewhere removes the member: its icon is destroyed and both
        // list entries dropped, and the distance of 1.0 makes UpdateView close the gap. A click
        // without a drag removes nothing.
        if (m_IsArrangeDraging)
        {
            Destroy(m_CharacterIconList[m_CurrentIconListIndex]);
            m_CharacterIconList.RemoveAt(m_CurrentIconListIndex);
            m_HighlightIndex = -1;
            m_CharacterIdArrangeList.RemoveAt(m_CurrentIconListIndex);
            m_CurrentIconListIndex = -1;

            m_DistanceWithTarget = 1.0f;
            m_IsArrangeDraging = false;
        }

        RenewSelectItem(m_CurrentSelectCharacterPageIndex);
    }

    /// <summary>
    /// Converts the pointer position through Camera.main and keeps this object's z.
    /// </summary>
    public void ArrangeDragSmallItemHandler(GameObject gObject)
    {
        m_IsArrangeDraging = true;
        Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        gObject.transform.position = new Vector3(target.x, target.y, transform.position.z);
    }

    /// <summary>
    /// Drop on the team area. An arrange drag snaps the icon back to its slot. A select drag adds
    /// the character only with room or a placeholder: it fills the placeholder slot when one is
    /// recorded, else appends while the list does not hold ten. Both drag flags are cleared
    /// afterwards.
    /// </summary>
    public void ArrangeDropAreaHandler(GameObject gObject)
    {
        if (m_IsArrangeDraging)
        {
            gObject.transform.localPosition = m_CharacterListNode[m_CurrentIconListIndex].localPosition;
        }
        else if (m_IsSelectDraging)
        {
            if (m_CharacterIconList.Count != 10 || m_CharacterIdArrangeList.Contains(-1))
            {
                int cost;
                string infoName, infoSprite, spriteMultiName;
                SetPlayerInfoAttr(m_CurrentId, out cost, out infoName, out infoSprite, out spriteMultiName);

                m_CharacterIcon.m_CharacterItemImage.sprite = m_AssetFactory.LoadSprite(infoSprite, spriteMultiName);
                m_CharacterIcon.m_CharacterItemText.text = cost.ToString();
                GameObject obj = CreateTeamDragItemObject(m_CharacterIdArrangeList.Count);

                if (m_CurrentIconListIndex != -1)
                {
                    obj.transform.position = m_CharacterListNode[m_CurrentIconListIndex].position;
                    m_CharacterIconList[m_CurrentIconListIndex] = obj;
                    m_CharacterIdArrangeList[m_CurrentIconListIndex] = m_CurrentId;
                }
                else if (m_CharacterIconList.Count != 10)
                {
                    m_CharacterIconList.Add(obj);
                    m_CharacterIdArrangeList.Add(m_CurrentId);
                    m_CurrentIconListIndex = m_CharacterIdArrangeList.Count - 1;
                }
            }
        }

        m_IsArrangeDraging = false;
        m_IsSelectDraging = false;
        m_TempCharacterObject.transform.parent.gameObject.SetActive(false);
        RenewSelectItem(horizontalScrollController.GetCurrentIndex());
    }

    /// <summary>
    /// Drop on a team icon. With ten members and no placeholder, a select drag replaces the hovered
    /// slot's id and rewrites that icon's sprite and cost in place instead of creating an icon;
    /// otherwise a select drag fills the placeholder slot or appends a new icon.
    /// </summary>
    public void ArrangeDropSmallItemHandler(GameObject gObject)
    {
        if (m_IsArrangeDraging)
        {
            gObject.transform.localPosition = m_CharacterListNode[m_CurrentIconListIndex].localPosition;
            m_IsArrangeDraging = false;

        }
        else if ((m_IsSelectDraging && m_CharacterIdArrangeList.Count == 10) && gObject.GetComponent<TeamDragCharacter>() != null && !m_IsTemp)
        {
            int cost;
            string infoName, infoSprite, spriteMultiName;
            SetPlayerInfoAttr(m_CurrentId, out cost, out infoName, out infoSprite, out spriteMultiName);

            TeamDragItem currentItemObject = m_CharacterIconList[m_CurrentIconListIndex].GetComponent<TeamDragItem>();
            currentItemObject.m_CharacterItemImage.sprite = m_AssetFactory.LoadSprite(infoSprite, spriteMultiName);
            currentItemObject.m_CharacterItemText.text = cost.ToString();
            m_CharacterIdArrangeList[m_CurrentIconListIndex] = m_CurrentId;
            m_TempCharacterObject.transform.parent.gameObject.SetActive(false);
            m_IsSelectDraging = false;
        }
        else if (m_IsSelectDraging && gObject.GetComponent<TeamDragItem>() == null)
        {
            int cost;
            string infoName, infoSprite, spriteMultiName;
            SetPlayerInfoAttr(m_CurrentId, out cost, out infoName, out infoSprite, out spriteMultiName);

            m_CharacterIcon.m_CharacterItemImage.sprite = m_AssetFactory.LoadSprite(infoSprite, spriteMultiName);
            m_CharacterIcon.m_CharacterItemText.text = cost.ToString();
            GameObject obj = CreateTeamDragItemObject(m_CharacterIdArrangeList.Count);

            if (m_CurrentIconListIndex != -1)
            {
                obj.transform.position = m_CharacterListNode[m_CurrentIconListIndex].position;
                m_CharacterIconList[m_CurrentIconListIndex] = obj;
                m_CharacterIdArrangeList[m_CurrentIconListIndex] = m_CurrentId;
            }
            else
            {
                m_CharacterIconList.Add(obj);
                m_CharacterIdArrangeList.Add(m_CurrentId);
            }
            m_TempCharacterObject.transform.parent.gameObject.SetActive(false);
            m_IsSelectDraging = false;
        }
        RenewSelectItem(m_CurrentSelectCharacterPageIndex);
    }

    /// <summary>
    /// Refreshes only when the scroll page has changed since the last RenewSelectItem.
    /// </summary>
    public void UpdateRenewSelectItem()
    {
        int currentIndex = horizontalScrollController.GetCurrentIndex();
        if (m_CurrentSelectCharacterPageIndex != currentIndex)
        {
            RenewSelectItem(currentIndex);
        }
    }

    /// <summary>
    /// Clears the previous team highlight, then lights the circle on the team icon of the character
    /// on page currentIndex if it is placed. Each page icon takes raycasts only on the current page
    /// and only if that character is not placed. Example: pages [3,7,9], team [7,3], currentIndex 1
    /// gives id 7 at team index 0, so icon 0 is circled and page 1 cannot be picked.
    /// </summary>
    public void RenewSelectItem(int currentIndex)
    {
        if (currentIndex == -1)
        {
            return;
        }

        if (m_HighlightIndex != -1)
        {
            m_CharacterIconList[m_HighlightIndex].GetComponent<TeamDragItem>().m_CharacterCircle.SetActive(false);
        }

        foreach (Button pageButton in horizontalScrollController._viewType._buttons)
        {
            bool isCurrentPage = pageButton == horizontalScrollController._viewType._buttons[currentIndex];
            m_HighlightIndex = -1;
            bool isPlaced = false;

            if (m_CharacterIdSelectList.Count != 0 && m_CharacterIdArrangeList.Contains(m_CharacterIdSelectList[currentIndex]))
            {
                m_HighlightIndex = m_CharacterIdArrangeList.IndexOf(m_CharacterIdSelectList[currentIndex]);
                isPlaced = true;
                m_CharacterIconList[m_HighlightIndex].GetComponent<TeamDragItem>().m_CharacterCircle.SetActive(true);
            }
            Image icon = pageButton.GetComponent<TeamDragCharacter>().m_CharacterItemImage;
            icon.raycastTarget = isCurrentPage && !isPlaced;
            pageButton.GetComponent<TeamDragCharacter>().m_CharacterCircle.SetActive(isCurrentPage);
        }
        m_CurrentSelectCharacterPageIndex = currentIndex;

    }

    /// <summary>
    /// Starts a possible select drag for a character not yet on the team: index -1 means no slot
    /// chosen yet, and the preview is placed at the pointer and filled with the page's data.
    /// </summary>
    public void SelectPointerDownHandler(TeamDragCharacter characterObject)
    {
        if (m_CharacterIdArrangeList.Contains(characterObject.m_ID))
        {
            return;
        }

        m_CurrentIconListIndex = -1;
        m_CurrentId = characterObject.m_ID;

        characterObject.m_CharacterItemImage.raycastTarget = false;

        Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        m_TempCharacterObject.transform.parent.position = new Vector3(target.x, target.y, transform.position.z);
        m_TempCharacterObject.transform.parent.gameObject.SetActive(true);
        m_TempCharacterObject.SetData(characterObject.m_ID, characterObject.m_Name, characterObject.m_Level, characterObject.m_Cost, characterObject.m_CharacterItemImage.sprite);
        m_TempCharacterObject.LongPressTrigger();
        m_HoldObject = null;

        m_IsTemp = false;
    }

    /// <summary>
    /// Released over the team area or an icon, a drop handler finishes the action. Otherwise an
    /// active select drag is cancelled, removing the placeholder if one was inserted.
    /// </summary>
    public void SelectPointerUpHandler(TeamDragCharacter characterObject)
    {
        m_TempCharacterObject.transform.parent.gameObject.SetActive(false);

        GameObject clickObject = IsPointerOverUIObject(Input.mousePosition).gameObject;
        if (clickObject != null && (clickObject.GetComponent<TeamDropBlock>() != null || clickObject.GetComponent<TeamDragItem>() != null))
        {
            return;
        }

        if (m_IsSelectDraging)
        {
            if (m_CurrentIconListIndex != -1)
            {
                if (m_CharacterIdArrangeList.Count != 10 || m_IsTemp)
                {
                    m_CharacterIconList.RemoveAt(m_CurrentIconListIndex);
                    m_CharacterIdArrangeList.RemoveAt(m_CurrentIconListIndex);
                }
            }

            m_CurrentIconListIndex = -1;
            m_DistanceWithTarget = 1.0f;
            m_IsSelectDraging = false;
        }

        RenewSelectItem(m_CurrentSelectCharacterPageIndex);
    }

    /// <summary>
    /// Set only on drag start, so a press without dragging leaves nothing to place.
    /// </summary>
    public void SelectPointerBegineDragHandler(TeamDragCharacter characterObject)
    {
        m_IsSelectDraging = true;
    }

    public void SelectPointerDragHandler(TeamDragCharacter characterObject)
    {
        if (m_CharacterIdArrangeList.Contains(characterObject.m_ID))
        {
            return;
        }

        Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        m_TempCharacterObject.transform.parent.position = new Vector3(target.x, target.y, transform.position.z);
    }

    /// <summary>
    /// Shrinks the preview when a character can be added, and enlarges it when the team is full
    /// with no placeholder.
    /// </summary>
    public void SelectPointerEnterDropAreaHandler(GameObject gameObject)
    {
        if (m_IsSelectDraging && m_TempCharacterObject.transform.parent.gameObject.activeSelf)
        {
            if (m_CharacterIconList.Count != 10 || m_CharacterIdArrangeList.Contains(-1))
            {
                m_TempCharacterObject.DragScaleSmall();
            }
            else
            {
                m_TempCharacterObject.DragScaleLarge();
            }
        }
    }

    public void SelectPointerThrowAreaHandler(GameObject gameObject)
    {
        if (m_IsSelectDraging && m_TempCharacterObject.transform.parent.gameObject.activeSelf)
        {
            m_TempCharacterObject.DragScaleLarge();
        }
    }

    /// <summary>
    /// Cancels any drag in progress: an arrange drag removes the held member as a drop outside
    /// does, and a select drag removes its placeholder and inverts the preview's m_ScaleLarge flag.
    /// All drag state is then reset and the distance of 1.0 lets icons resettle.
    /// </summary>
    public void Pause()
    {
        if (m_IsArrangeDraging)
        {
            Destroy(m_CharacterIconList[m_CurrentIconListIndex]);
            m_CharacterIconList.RemoveAt(m_CurrentIconListIndex);
            m_HighlightIndex = -1;
            m_CharacterIdArrangeList.RemoveAt(m_CurrentIconListIndex);
        }
        if (m_IsSelectDraging)
        {
            if (m_CurrentIconListIndex != -1)
            {
                if (m_CharacterIdArrangeList.Count != 10 || m_IsTemp)
                {
                    m_CharacterIconList.RemoveAt(m_CurrentIconListIndex);
                    m_CharacterIdArrangeList.RemoveAt(m_CurrentIconListIndex);
                }
            }

            m_TempCharacterObject.m_ScaleLarge = !(m_TempCharacterObject.m_ScaleLarge);
        }
        m_TempCharacterObject.transform.parent.gameObject.SetActive(false);
        m_CurrentIconListIndex = -1;
        m_DistanceWithTarget = 1.0f;
        m_IsArrangeDraging = false;
        m_IsSelectDraging = false;
        RenewSelectItem(m_CurrentSelectCharacterPageIndex);
    }

    /// <summary>
    /// Raycasts every UI object at the screen position through the current EventSystem and returns
    /// the first, topmost result; with no hit it returns a default RaycastResult whose gameObject
    /// is null.
    /// </summary>
    public RaycastResult IsPointerOverUIObject(Vector2 screenPosition)
    {
        PointerEventData pEData = new PointerEventData(EventSystem.current);
        pEData.position = new Vector2(screenPosition.x, screenPosition.y);

        List<RaycastResult> result = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pEData, result);
        if (result.Count > 0)
        {
            return result[0];
        }
        else
        {
            return new RaycastResult();
        }
    }
}
