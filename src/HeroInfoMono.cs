/*
 * Shows a hero's runtime state in the Inspector. Start copies the id and camp once, and each
 * Update refreshes the grounded, life and alive fields, plus the property text while showProperty
 * is set.
 */
using UnityEngine;
using System;

/// <summary>
/// 運行時獲取英雄特性
/// </summary>
public class HeroInfoMono : MonoBehaviour
{
    public HeroBase hero;
    public CharacterController chaCtrl;

    public bool isGrounded;
    public int heroID;
    public int camp;

    public int life;
    public bool alive;
    public bool showProperty;
    [TextArea(15, 15)]
    public String propertyInfo;
	void Start()
    {
        heroID = hero.id;
        camp = hero.heroData.camp;
	}

	void Update()
    {
        if (chaCtrl != null)
        {
            isGrounded = chaCtrl.isGrounded;
        }

        if (hero != null)
        {
            life = hero.heroData.CurLife;
            alive = hero.heroData.alive; 

            // The property string is rebuilt every frame, but only while showProperty is ticked.
            if (showProperty && hero.heroProperty != null)
            {
                propertyInfo = hero.heroProperty.GetPropertyString();
            }
        }
	}
}
