/*
 * Keeps the child SelectorSlot list and the selected index, and each frame passes clicks and
 * selection handling to the assigned SelectorBase; Start seeds the index from the stage group
 * level.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 슬롯 선택 관리자.
/// </summary>
public class SelectorMgr : MonoSingletonBase<SelectorMgr>
{
    public SelectorBase selector;

    public SelectorSlot[] Items;
    public int IndexSelected;

    public Color disableColor = Color.gray;

    public void CreateEdit()
    {
        Items = gameObject.GetComponentsInChildren<SelectorSlot>();

        selector.CreateEdit(Items, transform.position);
    }

    // Use this for initialization
    void Start()
    {
        // Stage group level 0 or 1 both give index 0, because Max clamps the negative result.
        IndexSelected = Mathf.Max(0, XcSingleton<GameInfoMgr>.Instance.GetStageGroupLevel() - 1);
        selector.Init();
    }

    // Update is called once per frame
    void Update()
    {
        // Clicks over UI elements are not passed on, but selector handling still runs every frame.
        if (false == EventSystem.current.IsPointerOverGameObject())
            selector.SelectbyClick();

        selector.Selector();
    }
}
