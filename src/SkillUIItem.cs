/*
 * Builds one skill button by cloning a template under the same parent. It is built either from a
 * skill config line, with an optional energy display and a key-dependent input binding, or from a
 * bullet config line with a fixed binding and a cooldown given in milliseconds. The owner starts a
 * cooldown with SetCD, calls UpdateCD every frame to count it down and refresh the fill, countdown
 * text and icon alpha, and toggles the overlay with ShowCD. SetEnergy refreshes the energy bar for
 * skills that cost energy, and Reset clears the cooldown display.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillUIItem
{
    public int skillID;
    public float cdTime;
    public float curCdTime;

    public GameObject skillItemGo;

    public Image CDImage;
    public Text CDText;

    Text skillKeyText;
    Text skillEKeyText;
    GameObject goBg;
    Image imgMouseIcon;
    Image imgIcon;

    private GameObject goRoot;
    private GameObject goCD;

    private bool hasEnergy = false;

    private GameObject goEnergy;
    private Image energyBar;
    private Text energyText;
    /// <summary>
    /// Energy cost that fills the bar; energyNum is the unit for the displayed count. Both stay at
    /// 1 when the config omits them.
    /// </summary>
    private int needEnergy = 1;
    private int energyNum = 1;

    public SkillUIItem(Transform root, TDSSKillInfo skillInfo, string skillKey, Vector3 pos, string name = "skillitem")
    {
        skillItemGo = GameObject.Instantiate(root.gameObject);
        var tr = skillItemGo.transform;
        // SetParent keeps the clone's world position, so the template's local position, scale and
        // rotation are copied back; the final pos is applied at the end of the constructor.
        tr.SetParent(root.parent);
        tr.localPosition = root.localPosition;
        tr.localScale = root.localScale;
        tr.localRotation = root.localRotation;
        skillItemGo.name = name;
        goRoot = tr.gameObject;

        goCD = tr.FindChild("CD").gameObject;
        CDImage = goCD.GetComponent<Image>();
        CDText = goCD.transform.FindChild("CDText").GetComponent<Text>();
        goBg = goCD.transform.FindChild("Bg").gameObject;
        ExtendFuncHelper.TrySetActive(goBg, false);

        imgMouseIcon = tr.FindChild("SkillMouseIcon").GetComponent<Image>();
        imgIcon = tr.FindChild("SkillIcon").GetComponent<Image>();
        skillKeyText = tr.FindChild("SkillKeyBg/SkillKeyCode").GetComponent<Text>();
        skillKeyText.text = skillKey.ToString();

        skillEKeyText = tr.FindChild("SkillEKeyBg/SkillKeyCode").GetComponent<Text>();
        skillEKeyText.text = skillKey.ToString();
        ExtendFuncHelper.TrySetActive(skillEKeyText.transform.parent.gameObject, skillKey == "E");
        ExtendFuncHelper.TrySetActive(skillKeyText.transform.parent.gameObject, false);
        goEnergy = tr.FindChild("EnergyPart").gameObject;
        energyBar = goEnergy.transform.FindChild("energybar").GetComponent<Image>();
        energyText = goEnergy.transform.FindChild("energyNumText").GetComponent<Text>();
        energyBar.fillAmount = 0f;
        ExtendFuncHelper.TrySetActive(goEnergy, false);


        // SkillEnergy is read as {cost, unit}; a one-element array keeps the default unit.
        if (skillInfo.SkillEnergy != null && skillInfo.SkillEnergy.Length > 0)
        {
            hasEnergy = true;
            ExtendFuncHelper.TrySetActive(goEnergy, true);
            needEnergy = skillInfo.SkillEnergy[0];
            energyNum = skillInfo.SkillEnergy.Length > 1 ? skillInfo.SkillEnergy[1] : energyNum;

            // The local hero's current energy sets the initial bar; when only a watched hero
            // exists, the bar is shown full.
            if (HeroMain.singleton != null && HeroMain.singleton.heroData != null)
            {
                SetEnergy((int)HeroMain.singleton.heroData.Energy);
            }
            else if (WatchManager.singleton != null && WatchManager.singleton.watchHero != null)
            {
                SetEnergy(needEnergy);
            }
        }

        skillID = skillInfo.ID;
        cdTime = skillInfo.CD;
        ExtendFuncHelper.TrySetActive(skillItemGo, true);
        ExtendFuncHelper.TrySetActive(imgMouseIcon.gameObject, skillKey != "E");

        // "E" binds to the Skill2 key, "Shift" to Skill1, and any other label to Skill5.
        KeyCode kCode = KeyCode.Alpha1;
        switch (skillKey)
        {
            case "E":
                {
                    kCode = SGameSetting.KeyCode_Skill2;
                    break;
                }
            case "Shift":
                {
                    kCode = SGameSetting.KeyCode_Skill1;
                    break;
                }
            default:
                {
                    kCode = SGameSetting.KeyCode_Skill5;
                    break;
                }
        }



        // Maps the chosen key to this button's root object.
        InputController.RegisterMapping(goRoot, kCode);
        ExtendFuncHelper.SetSprite(imgIcon, ResourceManager.LoadSprite("SkillIcon", skillInfo.SkillIcon));
        ExtendFuncHelper.TrySetActive(imgMouseIcon.gameObject, false);
        ExtendFuncHelper.TrySetActive(skillEKeyText.transform.parent.gameObject, false);
        ExtendFuncHelper.TrySetActive(skillKeyText.transform.parent.gameObject, false);
        tr.localPosition = pos;

        // Starts with no cooldown shown and the icon fully opaque.
        Reset();

    }

    public SkillUIItem(Transform root, ConfigBulletLine bulletInfo, Vector3 pos, string name = "skillItem")
    {
        skillItemGo = GameObject.Instantiate(root.gameObject);
        var tr = skillItemGo.transform;
        tr.SetParent(root.parent);
        tr.localPosition = root.localPosition;
        tr.localScale = root.localScale;
        tr.localRotation = root.localRotation;
        skillItemGo.name = name;
        goRoot = tr.gameObject;

        goCD = tr.FindChild("CD").gameObject;
        CDImage = goCD.GetComponent<Image>();
        CDText = goCD.transform.FindChild("CDText").GetComponent<Text>();
        goBg = goCD.transform.FindChild("Bg").gameObject;
        ExtendFuncHelper.TrySetActive(goBg, false);
        imgMouseIcon = tr.FindChild("SkillMouseIcon").GetComponent<Image>();
        imgIcon = tr.FindChild("SkillIcon").GetComponent<Image>();


        hasEnergy = false;

        skillID = bulletInfo.ID;
        // TimeCD is in milliseconds: 1500 gives a 1.5 s cooldown.
        cdTime = (int)bulletInfo.TimeCD / 1000f;

        ExtendFuncHelper.TrySetActive(tr.FindChild("SkillKeyBg").gameObject, false);
        ExtendFuncHelper.TrySetActive(tr.FindChild("SkillEKeyBg").gameObject, false);

        ExtendFuncHelper.SetSprite(imgIcon, ResourceManager.LoadSprite("SkillIcon", bulletInfo.BulletIcon));
        ExtendFuncHelper.TrySetActive(skillItemGo, true);
        ExtendFuncHelper.TrySetActive(imgMouseIcon.gameObject, false);

        KeyCode kCode = KeyCode.Alpha1;
        kCode = SGameSetting.KeyCode_Skill5;

        InputController.RegisterMapping(goRoot, kCode);
        tr.localPosition = pos;

        Reset();
    }

    public void SetEnergy(int energy)
    {
        if (hasEnergy)
        {
            // Worked example: with energy 250, cost 100 and unit 100, the bar is full and the text
            // is "2"; energy 50 gives half a bar and "0".
            energyBar.fillAmount = Mathf.Clamp01((float)energy / (float)needEnergy);
            energyText.text = string.Format("{0}", Mathf.FloorToInt((float)energy / (float)energyNum));
        }
    }

    /// <summary>
    /// The match rule's CdFactor lengthens or shortens the cooldown: cd 10 with factor -0.2 gives 8
    /// seconds. Needs a battle with a play model.
    /// </summary>
    public void SetCD(float cd)
    {
        this.curCdTime = cd * (1 + global::졶.WorldManager.singleton.GetPlayModel().CdFactor);
        // The icon is dimmed here only if the overlay is active; otherwise ShowCD(true) applies
        // the dimming while the cooldown runs.
        if (curCdTime > 0 && goCD.activeSelf)
        {
            imgIcon.color = new Color(imgIcon.color.r, imgIcon.color.g, imgIcon.color.b, 0.5f);
        }
    }

    public void SetCD()
    {
        // Same as SetCD(float), but starts from the configured cdTime.
        this.curCdTime = cdTime * (1 + global::졶.WorldManager.singleton.GetPlayModel().CdFactor);
        if (curCdTime > 0 && goCD.activeSelf)
        {
            imgIcon.color = new Color(imgIcon.color.r, imgIcon.color.g, imgIcon.color.b, 0.5f);
        }
    }

    public void SetSprite(string icon)
    {
        ExtendFuncHelper.SetSprite(imgIcon, ResourceManager.LoadSprite("SkillIcon", icon));
    }

    public void ShowCD(bool isShow)
    {
        // The icon is dimmed to half alpha only while the overlay is shown and a cooldown is
        // running.
        ExtendFuncHelper.TrySetActive(goCD, isShow);

        float alpha = isShow && curCdTime > 0 ? 0.5f : 1f;
        imgIcon.color = new Color(imgIcon.color.r, imgIcon.color.g, imgIcon.color.b, alpha);
    }

    public void UpdateCD()
    {
        if (curCdTime > 0)
        {
            // Unscaled time keeps the countdown running while Time.timeScale is 0.
            curCdTime -= Time.unscaledDeltaTime;
            if (curCdTime <= 0)
            {
                this.Reset();
            }
            else
            {
                // The fill rises as time runs out: with cdTime 10 and 4 s left it is 0.6 and the
                // text is "4"; 3.2 s left also shows "4" because of the ceiling. When CdFactor
                // shortens the duration, the fill starts above 0; when it lengthens it, Unity
                // clamps the fill at 0 until curCdTime drops below cdTime.
                CDImage.fillAmount = 1 - curCdTime / cdTime;
                ExtendFuncHelper.TrySetActive(goBg, true);
                CDText.text = Mathf.CeilToInt(curCdTime).ToString();
                if (goCD.activeSelf)
                {
                    imgIcon.color = new Color(imgIcon.color.r, imgIcon.color.g, imgIcon.color.b, curCdTime <= 0 ? 1f : 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// Clears the countdown, fill and text and restores full icon alpha; it runs from the
    /// constructors and from UpdateCD when the time runs out.
    /// </summary>
    void Reset()
    {
        curCdTime = 0;
        CDImage.fillAmount = 0f;
        imgIcon.color = new Color(imgIcon.color.r, imgIcon.color.g, imgIcon.color.b, 1f);
        ExtendFuncHelper.TrySetActive(goBg, false);
        CDText.text = string.Empty;
    }
}
