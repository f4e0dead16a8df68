using System.Collections.Generic;

/// <summary>
/// Ana's friend pick: every living, visible friend in view within the distance given to Init;
/// select is the one nearest the view centre.
/// </summary>
internal class AssistSelectAnaBaby : 졟.졟졯
{
    private List<HeroBase> m_selects = new List<HeroBase>();

    public void Init(int maxDistance)
    {
        졶((float)maxDistance);
    }

    public override void Update()
    {
        base.Update();
        m_selects.Clear();
        if (HeroMain.singleton == null || global::졶.WorldManager.singleton == null)
        {
            return;
        }
        foreach (HeroBase hero in global::졶.WorldManager.singleton.GetHeroList())
        {
            float angle;
            if (hero != HeroMain.singleton && 졶(hero) && InView(hero, out angle))
            {
                m_selects.Add(hero);
            }
        }
    }

    public override HeroBase[] GetSelects()
    {
        return m_selects.ToArray();
    }
}
