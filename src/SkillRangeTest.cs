/*
 * Scene gizmo that draws a skill's range in the player's local space, so the shape follows the
 * player's position and rotation. Type 0 draws a sector with radius param1 and angle param2
 * degrees, centred on local +Z, as segments every theta radians. Unless the sector is a full
 * circle, edges run back to the origin. Type 1 draws a strip param1 wide and param2 long from the
 * origin. A green 20-unit forward line is drawn for any non-negative type, and the gizmo matrix
 * and colour are restored. Draw sets the fields from code; a null player or type -1 draws nothing.
 */
using UnityEngine;
public class SkillRangeTest : MonoBehaviour
{
	public Transform player;

	public int type = -1;
	public float param1;
	public float param2;
	public float param3;
	public float theta = 0.1f;  //精度：越小越精确


	void OnDrawGizmos()
	{
		if (player == null || type == -1) return;

		Matrix4x4 defMatrix	= Gizmos.matrix;
		// Drawing in the player's local space makes Vector3.zero the player and +Z its facing.
		Gizmos.matrix		= player.localToWorldMatrix;          //把准心变为逻辑值

		Color defColor		= Gizmos.color;
		Gizmos.color		= Color.red;

		if (type == 0)  //扇形
		{                                               
			Vector3 start	= Vector3.zero;
			Vector3 end		= Vector3.zero;
			Vector3 mid		= Vector3.zero;

			//计算扇形
			if (param2 > 360) param2 %= 360;                //参数检测
			float dis1		= param2 / 360;	
			float dis2		= (180 - param2) / 2 / 360;
			// 6.2831855 is 2π, so angles run in radians. For param2 = 90: dis1 = 0.25 and dis2 =
			// 0.125, so the arc runs from π/4 to 3π/4, which is 45° to 135°, centred on +Z.
			for (float angle = 6.2831855f * dis2; angle < 6.2831855f * (dis1 + dis2); angle += theta)   //计算起点到终点的扇形
			{
				float x		= param1 * Mathf.Cos(angle);          //左
				float z		= param1 * Mathf.Sin(angle);			

				mid			= new Vector3(x, 0, z);                 //当前角度产生的纵坐标				
				// This equality holds only on the first step, so the first point is kept as the
				// start edge and no line is drawn from the origin there.
				if (angle == 6.2831855f * (dis2))                    
				{
					end		= mid;
				}
				else
				{
					Gizmos.DrawLine(start, mid);            //当前角度线

				}
				start = mid;    //下一角度起始
			}

			//如果角度不到360，就显示引导线
			if (param2 < 360)
			{
				// Stepping by theta can stop short of the end angle, so this segment closes the
				// arc at the exact end.
				mid = new Vector3(param1 * Mathf.Cos(6.2831855f * (dis1 + dis2)), 0, param1 * Mathf.Sin(6.2831855f * (dis1 + dis2)));   //剩余弧线
				Gizmos.DrawLine(start, mid);    //当前到剩余
				Gizmos.DrawLine(Vector3.zero, end);  //准心到起点
				Gizmos.DrawLine(Vector3.zero, mid);  //准心到终点
			}
			else
			{
				// For a full circle the last point joins the first, with no edges to the origin.
				Gizmos.DrawLine(start, end);    //当前到起点(连通)
			}




		}
		else if (type == 1) //直线型
		{ 
			// The strip is centred on the origin: param1 = 4 puts the near corners at x = -2 and x
			// = 2.
			Vector3 left	= Vector3.left  * param1 * 0.5f;    //左收缩线
			Vector3 right	= Vector3.right * param1 * 0.5f;    //右收缩线

			Vector3 leftExt	= left + Vector3.forward * param2;  //左外射线
			Vector3 rightExt= right + Vector3.forward * param2; //右外射线

			Gizmos.DrawLine(left, leftExt);     //画左线
			Gizmos.DrawLine(right, rightExt);   //画右线
			Gizmos.DrawLine(leftExt, rightExt);  //连结外侧

			Gizmos.DrawLine(Vector3.zero, left);    //两线 --> 收缩圆
			Gizmos.DrawLine(Vector3.zero, right);	//两线 --> 收缩圆
		}

		Gizmos.color = Color.green;
		Gizmos.DrawLine(Vector3.zero, Vector3.forward * 20);

		// Colour and matrix are restored so other gizmos draw in world space as before.
		Gizmos.color = defColor;
		Gizmos.matrix = defMatrix;
	}

	/// <summary>
	/// Sets only the fields the shape reads; theta and param3 keep their values.
	/// </summary>
	public void Draw(Transform player, int type, float param1, float param2)
	{
		this.player = player;
		this.type = type;
		this.param1 = param1;
		this.param2 = param2;
	}
}
