/*
 * Shows an on-screen IMGUI window listing message objects, folding consecutive messages with equal
 * ToString text into one counted button. AppendMsg passes each message through Validate and
 * appends it to mGroups. OnGUI draws the window each frame, and OnGUIContent lists the groups,
 * scrolling to the bottom until the user scrolls up. Clicking a group opens it, or its single
 * message, in ObjectConsole. The panel starts disabled, so AppendMsg records messages while
 * nothing is drawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class MsgFlowPanel : MonoBehaviour
{
	static readonly Color C_GREEN = Color.green;
	static readonly Color C_YELLOW = Color.yellow;
	/// <summary>
	/// Window id for GUILayout.Window, taken from the startup clock when the component is created.
	/// </summary>
	int mWindowId = (int)Time.realtimeSinceStartup;
	string mWindowTitle = "Message flow";

	const float DEFAULT_WINDOW_WIDTH = 300f;
	const float DEFAULT_WINDOW_HEIGHT = 300f;

	float mWindowWidth = 300;
	float mWindowHeight = 300;

	Rect mRectWindow = new Rect( 0 , 0 , 300 , 300 );

	/// <summary>
	/// Drag area in window coordinates for GUI.DragWindow; as large as the screen at creation, so
	/// any part of the window not taken by a control drags it.
	/// </summary>
	Rect mRectRemain = new Rect( 0 , 0 , Screen.width , Screen.height );

	static MsgFlowPanel sInst;

	/// <summary>
	/// Creates a persistent GameObject holding the panel on first use and disables it, so drawing
	/// only starts once a caller enables it.
	/// </summary>
	public static MsgFlowPanel instance
	{
		get
		{
			if ( sInst == null)
			{
				GameObject go = new GameObject();
				go.name = "MsgFlowPanel";
				sInst = go.AddComponent<MsgFlowPanel>();
				sInst.enabled = false;
				DontDestroyOnLoad( go );
			}

			return sInst;
		}
	}

	class MsgGroup
	{
		public string header;
		public List<object> protos = new List<object>();
	}

	bool mScrollDown = true;
	Vector2 mScrollPos = new Vector2( );
	/// <summary>
	/// Largest scroll offset seen while not pinned to the bottom; scrolling above it turns
	/// auto-scroll off.
	/// </summary>
	float mYMaxOld = 0f;
	List<MsgGroup> mGroups = new List<MsgGroup>();
	bool mPause = false;

	const int MAX_RECORD = 1000;

	bool mOnlyLeader = true;

	public void AppendMsg( object proto )
	{
		if ( mPause )
		{
			return;
		}

		// Filter
		if ( !Validate( proto ) )
		{
			return ;
		}

		// Past MAX_RECORD groups the older half is dropped, e.g. 1001 groups become 501; the
		// scroll maximum is reset because the content got shorter.
		if ( mGroups.Count > MAX_RECORD )
		{
			// roll back , remove old msg
			mGroups.RemoveRange( 0 , mGroups.Count/2 );
			// refresh mYMaxOld
			mYMaxOld = 0;
		}

		// toc item
		if ( mGroups.Count > 0 )
		{
			var lastGroup = mGroups[ mGroups.Count - 1 ];
			// Consecutive messages with equal ToString text share one group, shown once with a
			// count.
			if ( lastGroup.header == proto.ToString() )
			{// multiple append
				lastGroup.protos.Add( proto );
			}
			else
			{
				// Last Msg FromType != Curr Msg FromType  
				MakeNewGroup( proto );
			}
		}
		else
		{
			MakeNewGroup( proto );
		}
	}

	void Start()
	{
	}

	void OnGUI()
	{
		UpdateResolution();

		// GUILayout.Window returns the rect after any drag, so it is stored for the next frame.
		mRectWindow = GUILayout.Window( mWindowId , mRectWindow , OnGUIWindow , mWindowTitle );

		GUI.Box( mRectWindow , "" );
	}

	void OnGUIWindow( int id )
	{

		OnGUIContent();

		GUILayout.BeginHorizontal();

		if ( GUILayout.Button("Off" ) )
		{
			this.enabled = false;
		}

		if( GUILayout.Button("Clear") )
		{
			mGroups.Clear();
		}

		if ( GUILayout.Button( mOnlyLeader ? "Receive messages from non-leading role" : "Only receive messages from leading role" ) )
		{
			mOnlyLeader = !mOnlyLeader;

		}

		if( GUILayout.Button( mPause? "Launch":"Pause" ) )
		{
			mPause = !mPause;
		}

		if ( GUILayout.Button("Roll to bottom") )
		{
			mScrollDown = true;
		}


		GUILayout.EndHorizontal();

		GUI.DragWindow( mRectRemain );
	}

	void OnGUIContent()
	{
		Color oriColor = GUI.contentColor;

		// keep it as a flag
		if ( mScrollDown )
		{
			// float.MaxValue makes BeginScrollView clamp to the bottom; the check below skips this
			// value when tracking the maximum.
			mScrollPos.y = float.MaxValue;
		}
		
		mScrollPos = GUILayout.BeginScrollView( mScrollPos );

		{// to avoid conflict
			if ( mScrollPos.y != float.MaxValue
			    && mYMaxOld < mScrollPos.y )
			{
				mYMaxOld = mScrollPos.y;
			}
			
			// A position above the recorded maximum means the user scrolled up, which stops
			// auto-scroll until Roll to bottom is pressed.
			if ( mScrollPos.y < mYMaxOld )
				mScrollDown = false;
		}

		// Show msgs
		for ( int i = 0 , imax = mGroups.Count ; i < imax ; ++i )
		{
			// The group's color follows its first message: yellow for a tos_base, otherwise green.
			var group = mGroups[ i ];

			// Set text color
			if ( group.protos[0] is tos_base )
			{
				GUI.contentColor = C_YELLOW;
			}
			else
			{
				GUI.contentColor = C_GREEN;
			}

			string text = group.header;
			if ( group.protos.Count > 1 )
			{
				text += " X"+group.protos.Count;
			}
			if ( GUILayout.Button( "" +text  ) )
			{
				// A group of several messages goes to ObjectConsole whole, a single message by
				// itself.
				if ( group.protos.Count > 1 )
				{
					// Send List
					ObjectConsole.CreateObjectConsole( group );
				}
				else
				{
					// Send Single
					ObjectConsole.CreateObjectConsole( group.protos[0] );
				}
			}

		}

		GUILayout.EndScrollView();
		// Restores the color so later GUI drawing is not tinted.
		GUI.contentColor = oriColor;
	}

	// make it bigger when h-res screen
	void UpdateResolution()
	{
		// Scale against 160 dpi, e.g. 320 dpi gives 2x; below a ratio of 1.1 (176 dpi) the matrix
		// is left as it is.
		float scaleRatio = Screen.dpi/160;
		if ( scaleRatio >= 1.1f )
		{
			GUI.matrix = Matrix4x4.Scale( new Vector3( scaleRatio , scaleRatio , scaleRatio ) );      
		}
	}

	void MakeNewGroup( object proto )
	{
		MsgGroup group = new MsgGroup();
		group.header = proto.ToString();
		group.protos.Add( proto );
		mGroups.Add( group );
	}

	/// <summary>
	/// Rejects ping and frequent fight messages; with mOnlyLeader on, fight messages whose from
	/// differs from the current fight id are also rejected.
	/// </summary>
	bool Validate( object proto )
	{
		//toc_login_ping spam
		if ( proto is toc_login_ping ) { return false; }
		if ( proto is tos_login_ping ) { return false; }

		//toc_fight spam
		if ( proto is toc_fight_move ) { return false; }
		if ( proto is toc_fight_set_power ) { return false; }
		if ( proto is toc_fight_fire ) { return false; }
		if ( proto is toc_fight_reload ) { return false; }
		if ( proto is toc_fight_atk ) { return false; }

		// toc_fight show from non-self
		if ( proto is toc_fight_base
			&& mOnlyLeader )
		{
			var protoFight = proto as toc_fight_base;
			if ( protoFight.from != 졶.WorldManager.singleton.GetFightId() )
			{
				return false;
			}
		}



		return true;
	}
}
