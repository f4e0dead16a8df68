/*
 * Resizes a capsule collider about once a second so that a target hero's selection area keeps a
 * roughly constant on-screen size as its distance from the camera changes. Start reads the minimum
 * sizes from config and caches the parent transform and the collider. Init must supply the target;
 * until then Update returns without resizing.
 */
using UnityEngine;

public class AssistSelectSpace : MonoBehaviour 
{
	const float visibleCheckDeltaTime = 1f;

	CapsuleCollider colider;

	float colliderRadiusMin;

	float colliderRadiusMax;

	float colliderHeightMin;

	float colliderHeightMax;

	float screenHeight;

	Transform tsf;

	float colliderRadiusFactor;

	HeroBase target;

	float visibleCheckLastTime;

	// Use this for initialization
	void Start () 
	{
		colliderRadiusMin = ConfigManager.GetConfig<ConfigRoleConst>().m_dataArr[0].assistSelectColliderRadius;
		colliderHeightMin = ConfigManager.GetConfig<ConfigRoleConst>().m_dataArr[0].assistSelectColliderHeight;
		screenHeight = UIManager.m_resolution.y * 0.5f;

		tsf = transform.parent;
		colider = GetComponent<CapsuleCollider>();
		colider.center = new Vector3(0,0.8f,0);
		colliderRadiusMax = 0.39f;
        colliderHeightMax = 1f;
	}

	public void Init(HeroBase player)
	{
		target = player;
	}

	float lastSelectHeight = -1;

	// Update is called once per frame
	void Update () 
	{
		// The interval starts counting from zero, so the first resize happens no earlier than one
		// second after the level loads.
		if(Time.timeSinceLevelLoad - visibleCheckLastTime < visibleCheckDeltaTime)
			return ;

		visibleCheckLastTime = Time.timeSinceLevelLoad;

		if(tsf == null || colider == null || CameraManager.singleton == null || target == null || !target.heroData.alive || !target.isVisible || HeroMain.singleton == null || !HeroMain.singleton.heroData.alive || HeroMain.singleton.heroCfg == null)
			return ;
		if(target.isEnemy)
		{
			if(lastSelectHeight != HeroMain.singleton.assistSelectEnemyHeight)
			{
				lastSelectHeight = HeroMain.singleton.assistSelectEnemyHeight;
				// For a 60° field of view, tan(30°) ≈ 0.577, so a select height of 100 gives a
				// factor of about 57.7. The factor is recomputed only when the height setting
				// changes.
				colliderRadiusFactor = Mathf.Tan(CameraManager.singleton.camera.fieldOfView * 0.5f * Mathf.PI / 180) * lastSelectHeight;
			}
		}else
		{
			if(lastSelectHeight != HeroMain.singleton.assistSelectFriendHeight)
			{
				lastSelectHeight = HeroMain.singleton.assistSelectFriendHeight;
				colliderRadiusFactor = Mathf.Tan(CameraManager.singleton.camera.fieldOfView * 0.5f * Mathf.PI / 180) * lastSelectHeight;
			}
		}

		// The result is the world size that spans lastSelectHeight screen units at this distance.
		// For example, a factor of 57.7, a distance of 10 and a screenHeight of 540 give about
		// 1.07.
		float radius = colliderRadiusFactor * (tsf.position - CameraManager.singleton.position).magnitude / screenHeight;

		// Very large values are skipped, so the collider keeps its previous size.
		if(radius > 1000)
			return;

		// The config minimums act as a floor, so nearby targets never shrink below them.
		colider.radius = Mathf.Max(colliderRadiusMin, colliderRadiusMax * radius);

		colider.height = Mathf.Max(colliderHeightMin, colliderHeightMax * radius);
	}
}
