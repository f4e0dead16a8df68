/*
 * Revive camera that starts the scene camera 10 units behind its pivot.
 */
namespace ET.Client
{
	public class SceneCameraMode_HeroMainRevive1 : SceneCameraMode_HeroMainRevive
	{
		public override void Reset()
		{
			// Must precede base.Reset, which reads it.
			m_distance = 10f;
			base.Reset();
		}
	}
}
