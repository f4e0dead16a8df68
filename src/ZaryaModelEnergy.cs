/*
 * Attaches energy effects to slots on a hero model from a descriptor of ';'-separated
 * 'effect#slot' entries. count starts at the entry total and drops as each effect reports loaded.
 * At zero, the effects take the slot layer and, 0.1 s later, energy resets to zero, stopping them.
 * onUpdateEnergy does nothing until loading finishes. It then plays the effects once energy first
 * becomes non-zero, sets their scale, and shows the 'guangdian' child at energy 50 or above.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZaryaModelEnergy
{
    private string[][] resources;
    private float scale;
    private int count;
    private int layer;
    private bool m_bPlayEff;
    private float show_scale_energy = 50;

    public void Init(HeroModelUnit heroModel, String effectStr)
    {
        string str = effectStr;

        // For example, 'a#s1;b#s2' yields two entries: effect a on slot s1 and effect b on slot
        // s2.
        string[] tmp = str.Split(';');
        resources = new string[tmp.Length][];

        for (int i = 0; i < tmp.Length; ++i)
            resources[i] = tmp[i].Split('#');

        count = resources.Length;

        for (int i = 0; i < resources.Length; ++i)
        {
            string[] one = resources[i];

            Transform slot = heroModel.GetSlot(one[1]);

            if (slot != null)
            {

                // layer is overwritten by each slot found, so the last one is applied to every
                // effect.
                layer = slot.gameObject.layer;

                SEffect effect = SEffectManager.singleton.GetEffect<SEffect>(one[0]);

                effect.SetCallBack(onLoadEffect);
                effect.Init(slot, Vector3.zero, Space.Self, slot.gameObject.layer);

                effect.Play();
                m_bPlayEff = false;
                m_lEffect.Add(effect);
            }
            else
                Logger.Error("无效的泡泡能量挂载点:" + one[1]);
        }
    }

    void onLoadEffect(object _)
    {
        count--;
        if (count <= 0)
        {
            TimerManager.SetTimeOut(0.1f, ResetEnergy);
            for (int i = 0; i < m_lEffect.Count; i++)
            {
                var effect = m_lEffect[i];
                GameObject go = effect.m_go;
                go.ApplyLayer(layer);
            }
        }
    }

    private void ResetEnergy()
    {
        onUpdateEnergy(0f);
    }

    private List<SEffect> m_lEffect = new List<SEffect>();

    public void UpdateEnergy(float energy)
    {
    }

    private static float s_ScaleMin = 0.3f;
    private static float s_ScaleMax = 2.4f;

    private void onUpdateEnergy(float energy)
    {
        if (count > 0)
            return;
        // Zero energy stops every effect and clears the played flag, so the next non-zero value
        // plays them again.
        if (energy == 0)
        {
            for (int i = 0; i < m_lEffect.Count; i++)
            {
                m_lEffect[i].Stop(false);
            }
            m_bPlayEff = false;
            return;
        }
        if (!m_bPlayEff)
        {
            //还没播放开始播放 仅播1遍
            for (int i = 0; i < m_lEffect.Count; i++)
            {
                m_lEffect[i].Play();
            }
            m_bPlayEff = true;
        }
        scale = s_ScaleMin;
        for (int i = 0; i < m_lEffect.Count; i++)
        {
            var effect = m_lEffect[i];
            var node = effect.m_go.transform;
            node.localScale = new Vector3(scale, scale, scale);
            if (energy >= show_scale_energy)
            {
                node.Find("guangdian").gameObject.TrySetActive(true);
            }
            else
            {
                node.Find("guangdian").gameObject.TrySetActive(false);
            }

        }
    }

    public void Release()
    {
        for (int i = 0; i < m_lEffect.Count; i++)
        {
            m_lEffect[i].Release();
        }
        m_lEffect.Clear();
    }
}
