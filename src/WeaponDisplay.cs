/*
 * Shows one weapon model through a dedicated camera that renders into screen-sized render
 * textures, keeping the camera, model, textures and current config in shared static state. Public
 * entry points build the camera lazily through Init. UpdateMode loads and places a new model
 * asynchronously when the model name changes, SetModelPanelShow parks or restores the camera, and
 * OnModelRotate spins the model. Both texture getters retarget the one camera, so only the last
 * requested texture receives renders.
 */
using System;
using UnityEngine;

internal static class WeaponDisplay
{
	private static float k_camera_y = 2000.12f;

	private static readonly Vector3 k_camera_pos_hide = new Vector3(2000f, 0f, 1.4f);

	/// <summary>
	/// Viewing spot 1.4 units along Z from the default model position (2000, 0, 0).
	/// </summary>
	private static Vector3 k_camera_pos_show = k_camera_pos_hide;

	private static Camera m_camera;

	private static Transform m_model;

	private static RenderTexture m_texture;

	private static RenderTexture m_texture2;

	private static ConfigWeaponModelLine m_config;

	private static bool _isModelPanelShow;

	/// <summary>
	/// The texture is sized to the screen once, on the first call; later calls only retarget the
	/// camera to it.
	/// </summary>
	public static RenderTexture GetTexture()
	{
		Init();
		if (m_texture == null)
		{
			m_texture = new RenderTexture(Screen.width, Screen.height, 16);
		}
		m_camera.targetTexture = m_texture;
		return m_texture;
	}

	public static RenderTexture GetTexture2()
	{
		Init();
		if (m_texture2 == null)
		{
			m_texture2 = new RenderTexture(Screen.width, Screen.height, 16);
		}
		m_camera.targetTexture = m_texture2;
		return m_texture2;
	}

	public static void Init()
	{
		// Unity treats a destroyed camera as false here, so a call after Destroy builds a new one.
		if (!m_camera)
		{
			m_camera = new GameObject("WeaponCamera").AddComponent<Camera>();
			m_camera.orthographic = false;
			m_camera.orthographicSize = 0.5f;
			m_camera.fieldOfView = 36f;
			m_camera.farClipPlane = 5f;
			ExtendFuncHelper.SetLocation(m_camera.transform, null, k_camera_y, 0f, 1.4f);
			m_camera.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		}
	}

	public static void SetModelPanelShow(bool isShow)
	{
		Init();
		_isModelPanelShow = isShow;
		if (!isShow)
		{
			TweenPosition component = m_camera.gameObject.GetComponent<TweenPosition>();
			if ((bool)component)
			{
				component.enabled = false;
			}
		}
		// Hidden, the camera sits at (4399, 0, 0), about 2399 units from the model and far past
		// its 5 unit far clip.
		m_camera.transform.localPosition = ((!isShow) ? new Vector3(4399f, 0f, 0f) : k_camera_pos_show);
	}

	/// <summary>
	/// Whether the weapon shown is a preview of a skin picked in the hero weapon view.
	/// </summary>
	public static bool IsPreview;

	public static void ShowWeapon(bool isShow)
	{
		SetModelPanelShow(isShow);
	}

	public static bool IsModelPanelShow()
	{
		return _isModelPanelShow;
	}

	public static void UpdateMode(ConfigWeaponModelLine configWeapon)
	{
		// Stored before the null check, so null also makes GetConfig return null and stops any
		// pending load callback.
		m_config = configWeapon;
		if (m_config == null)
		{
			return;
		}
		string modelPanelShow = m_config.ModelPanelShow;
		if (m_model == null || m_model.name != modelPanelShow)
		{
			ResourceManager.LoadMulti(new ResourceItem[1]
			{
				new ResourceItem("Weapons/" + modelPanelShow, false)
			}, null, delegate
			{
				// A later UpdateMode replaces m_config, so a slower earlier load exits here
				// instead of overwriting the newer model.
				if (m_config != configWeapon)
				{
					return;
				}
				if (global::졶.젗.졒졆 != null && global::졶.젗.졒졆.조())
				{
					return;
				}
				if ((bool)m_model)
				{
					UnityEngine.Object.DestroyImmediate(m_model.gameObject);
				}
				GameObject gameObject = ResourceManager.LoadAsset("Weapons/" + modelPanelShow) as GameObject;
				m_camera.orthographicSize = ((!Mathf.Approximately(m_config.DetailSize, 0f)) ? m_config.DetailSize : 0.5f);
				m_model = UnityEngine.Object.Instantiate(gameObject).transform;
				m_model.name = gameObject.name;
				// Zero config vectors mean unset: a zero DetailPos falls back to (2000, 0, 0), in
				// the camera's view.
				m_model.localPosition = ((m_config.DetailPos == Vector3.zero) ? new Vector3(2000f, 0f, 0f) : m_config.DetailPos);
				if (m_model.Find("b_root") != null)
				{
					m_model.Find("b_root").localPosition = ((m_config.DetailBroot == Vector3.zero) ? Vector3.zero : m_config.DetailBroot);
				}
				m_model.localRotation = Quaternion.Euler((m_config.DetailRotation == Vector3.zero) ? new Vector3(0f, 0f, 0f) : m_config.DetailRotation);
				SkinnedMeshRenderer[] componentsInChildren = m_model.GetComponentsInChildren<SkinnedMeshRenderer>();
				foreach (SkinnedMeshRenderer skinnedMeshRenderer in componentsInChildren)
				{
					if (!(skinnedMeshRenderer.sharedMaterial == null) && !skinnedMeshRenderer.name.ToLower().StartsWith("effect"))
					{
						Texture mainTexture = skinnedMeshRenderer.sharedMaterial.mainTexture;
						skinnedMeshRenderer.material = ResourceManager.LoadMaterial("mat_hall_weapon");
						skinnedMeshRenderer.material.mainTexture = mainTexture;
					}
				}
				ExtendFuncHelper.CallBackBool<GameObject> callBack = delegate(GameObject go)
				{
					string text = go.name.ToLower();
					if (text.ToLower().StartsWith("effect"))
					{
						return false;
					}
					go.GetComponent<Renderer>();
					return true;
				};
				ExtendFuncHelper.VisitChild(m_model, callBack, recursive: true);
			});
		}
	}

	public static void OnModelRotate(float deltaX)
	{
		if ((bool)m_model)
		{
			// Yaw changes by minus 0.3 degrees per unit, e.g. deltaX 10 turns the model by -3
			// degrees.
			m_model.localEulerAngles += new Vector3(0f, (0f - deltaX) * 0.3f, 0f);
		}
	}

	public static void Destroy()
	{
		if ((bool)m_camera)
		{
			UnityEngine.Object.Destroy(m_camera.gameObject);
		}
		if ((bool)m_model)
		{
			UnityEngine.Object.Destroy(m_model.gameObject);
		}
	}

	public static ConfigWeaponModelLine GetConfig()
	{
		return m_config;
	}
}
