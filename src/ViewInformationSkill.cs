/*
 * Shows a skill's details in a panel while the pointer is held on this object, and hides the panel
 * on release. The Lock image's visibility decides between the unlocked and locked look. Both
 * loaders look up the skill's name and info lines by idSkill before SetUp fills the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewInformationSkill : MonoBehaviour
{
    public GameObject skillPanel;
    public Image Lock;
    [Header("Setup")]
    [HideInInspector]
    public int idSkill;
    public Image Icon;
    public Text Name;
    public Text Infos;
    public Image PanelSkill;
    public Sprite PanelAvaiable;
    public Sprite PanelLocked;
    public Image LineBreak;
    public Sprite lineBreak;
    public Sprite lineBreakLocked;
    [Header("")]
    public Color colorNameSkil;
    public Color colorInfoSkill;
    [Header("")]
    public Color colorNameSkillLocked;
    public Color colorInfoSkillLocked;

    private void OnMouseDown()
    {
        if (Lock.gameObject.activeSelf)
        {
            LoadingInfoForSkillIdLocked();
        }
        else
        {
            LoadingInfoForSkillId();
        }
        skillPanel.SetActive(true);
    }

    private void OnMouseUp()
    {
        if (skillPanel.activeSelf)
        {
            skillPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Each info line is appended as a rich-text row that starts with a bold "+ " and ends in a
    /// newline, so two lines give two rows and a trailing newline.
    /// </summary>
    public void SetUp(Sprite icon, string nameSkill, List<string> infoSkills, Sprite panelSkill, Color colorName, Color colorInfo, Sprite lineBreakSprite)
    {
        PanelSkill.sprite = panelSkill;
        LineBreak.sprite = lineBreakSprite;
        Icon.sprite = icon;
        Name.color = colorName;
        Name.text = nameSkill;
        Infos.color = colorInfo;
        Infos.text = string.Empty;
        foreach (string infor in infoSkills)
        {
            Infos.text += "<b>+ </b>" + infor + "\n";
        }
    }

    public void LoadingInfoForSkillId()
    {
        // Icons are indexed from zero while idSkill starts at 1: idSkill 3 uses IconSkills[2].
        Sprite _icon = Singleton<GuiMenuController>.Instance.IconSkills[idSkill - 1];
        string _name = string.Empty;
        List<string> _infoSkill = new List<string>();
        // Every entry is scanned and the last one whose Id matches wins; with no match, the panel
        // shows an empty name and no info rows.
        foreach (int _key in Singleton<Gamemanager>.Instance.DataSkillInfos.Keys)
        {
            if (Singleton<Gamemanager>.Instance.DataSkillInfos[_key].Id == idSkill)
            {
                _name = Singleton<Gamemanager>.Instance.DataSkillInfos[_key].Name;
                _infoSkill = Singleton<Gamemanager>.Instance.DataSkillInfos[_key].Infos;
            }
        }
        SetUp(_icon, _name, _infoSkill, PanelAvaiable, colorNameSkil, colorInfoSkill, lineBreak);
    }

    public void LoadingInfoForSkillIdLocked()
    {
        // Same lookup as the unlocked view, but with the locked icon list, panel sprite, colors
        // and line break.
        Sprite _icon = Singleton<GuiMenuController>.Instance.IconSkillLocks[idSkill - 1];
        string _name = string.Empty;
        List<string> _infoSkill = new List<string>();
        foreach (int _key in Singleton<Gamemanager>.Instance.DataSkillInfos.Keys)
        {
            if (Singleton<Gamemanager>.Instance.DataSkillInfos[_key].Id == idSkill)
            {
                _name = Singleton<Gamemanager>.Instance.DataSkillInfos[_key].Name;
                _infoSkill = Singleton<Gamemanager>.Instance.DataSkillInfos[_key].Infos;
            }
        }
        SetUp(_icon, _name, _infoSkill, PanelLocked, colorNameSkillLocked, colorInfoSkillLocked, lineBreakLocked);
    }
}
