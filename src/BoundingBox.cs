/*
 * Builds the eight corners of an oriented box from a centre, half-extents and three axis vectors,
 * projects them through a camera into GUI coordinates (y measured from the top), and reduces them
 * to one enclosing screen rectangle. Static helpers walk the active, visible renderers under a
 * GameObject whose bounds centre lies in front of the camera. They keep rectangles at least 6
 * pixels in size that reach onto the screen, merge them, and draw the result as an outline, a
 * filled box or corner dots with IMGUI. DefaultRect seeds every min/max scan, and PointTex is a
 * shared 1x1 white texture created on first draw and tinted through GUI.color.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BoundingBox
{

	//#########################
	//Public Methods
	#region Public Methods

	public BoundingBox(Vector3 Position, Vector3 Extents, Vector3 Forward, Vector3 Right, Vector3 Up)
	{
		// Corners are computed once here and nothing in the class recomputes them, so a moving
		// object needs a new BoundingBox each frame.
		CalculateBounds(Position, Extents, Forward, Right, Up);
	}
	#endregion
	//#########################


	private Vector3 TFL = Vector3.zero;
	/// <summary>
	/// Each corner field holds one sign combination of Up, Forward and Right offsets, set by
	/// CalculateBounds; GetAllPoints fixes their array order.
	/// </summary>
	private Vector3 TFR = Vector3.zero;
	private Vector3 TBL = Vector3.zero;
	private Vector3 TBR = Vector3.zero;
	private Vector3 BFL = Vector3.zero;
	private Vector3 BFR = Vector3.zero;
	private Vector3 BBL = Vector3.zero;
	private Vector3 BBR = Vector3.zero;

	/// <summary>
	/// Static initialisation reads Screen at first use of the class, so the seed keeps that screen
	/// size. Scans start with x and y at the screen size and with width and height, used as running
	/// right and bottom edges, at zero.
	/// </summary>
	public static Rect DefaultRect = new Rect(Screen.width, Screen.height, 0f, 0f);
	public static Texture2D PointTex;

	private void CalculateBounds(Vector3 Position, Vector3 Extents, Vector3 Forward, Vector3 Right, Vector3 Up)
	{
		// Extents.y spans Up, Extents.x spans Forward and Extents.z spans Right. Example: centre
		// (0,0,0), extents (1,2,3), Forward (0,0,1), Right (1,0,0), Up (0,1,0) gives TopOffset
		// (0,2,0) and TFL (-3,2,1).
		Vector3 TopOffset = Position + (Up * Extents.y);
		Vector3 BottomOffset = Position - (Up * Extents.y);

		TFL = TopOffset + (Forward * Extents.x);
		TFL = TFL - (Right * Extents.z);

		TFR = TopOffset + (Forward * Extents.x);
		TFR = TFR + (Right * Extents.z);

		TBL = TopOffset - (Forward * Extents.x);
		TBL = TBL - (Right * Extents.z);

		TBR = TopOffset - (Forward * Extents.x);
		TBR = TBR + (Right * Extents.z);


		BFL = BottomOffset + (Forward * Extents.x);
		BFL = BFL - (Right * Extents.z);

		BFR = BottomOffset + (Forward * Extents.x);
		BFR = BFR + (Right * Extents.z);

		BBL = BottomOffset - (Forward * Extents.x);
		BBL = BBL - (Right * Extents.z);

		BBR = BottomOffset - (Forward * Extents.x);
		BBR = BBR + (Right * Extents.z);

	}

	public Vector3[] GetAllPoints()
	{
		// The top four corners come first and the bottom four follow; GetScreenPositions keeps
		// these indices.
		Vector3[] AllPoints = new Vector3[8];
		AllPoints[0] = TFL;
		AllPoints[1] = TFR;
		AllPoints[2] = TBL;
		AllPoints[3] = TBR;

		AllPoints[4] = BFL;
		AllPoints[5] = BFR;
		AllPoints[6] = BBL;
		AllPoints[7] = BBR;

		return AllPoints;
	}

	public Vector2[] GetScreenPositions(Camera Cam)
	{
		Vector3[] AllPoints = GetAllPoints();
		Vector2[] AllScreenPositions = new Vector2[8];

		for (int i = 0; i < AllPoints.Length; i++)
		{
			// WorldToScreenPoint measures y from the bottom, while GUI measures it from the top,
			// hence the flip. Depth is dropped, so corners behind the camera are not told apart
			// here.
			Vector3 ScreenPoint = Cam.WorldToScreenPoint(AllPoints[i]);
			AllScreenPositions[i] = new Vector2(ScreenPoint.x, Screen.height - ScreenPoint.y);
		}

		return AllScreenPositions;
	}

	public Rect GetScreenRect(Camera Cam)
	{
		Vector2[] AllScreenPositions = GetScreenPositions(Cam);

		// Inside the loop, width and height hold the largest x and y seen; lines below turn them
		// into sizes. Example: x values 100 and 160 and y values 50 and 90 give (100, 50, 60, 40).
		Rect ScreenRect = new Rect(DefaultRect);
		for (int i = 0; i < AllScreenPositions.Length; i++)
		{
			if (AllScreenPositions[i].x <= ScreenRect.x)
			{
				ScreenRect.x = AllScreenPositions[i].x;
			}

			if (AllScreenPositions[i].y <= ScreenRect.y)
			{
				ScreenRect.y = AllScreenPositions[i].y;
			}

			if (AllScreenPositions[i].x >= ScreenRect.width)
			{
				ScreenRect.width = AllScreenPositions[i].x;
			}

			if (AllScreenPositions[i].y >= ScreenRect.height)
			{
				ScreenRect.height = AllScreenPositions[i].y;
			}
		}

		ScreenRect.width = ScreenRect.width - ScreenRect.x;
		ScreenRect.height = ScreenRect.height - ScreenRect.y;

		return ScreenRect;
	}

	public static bool IsWorthDisplaying(Rect Rectangle, float MinDisplaySize = 6f)
	{

		// Example with the default 6: x = -50 and width 55 fails the next check because 5 - 6 <=
		// 0, and x = 1916 on a 1920-wide screen fails the right-edge check because 1922 > 1920.
		if (Rectangle.width < MinDisplaySize || Rectangle.height < MinDisplaySize)
		{
			return false;
		}

		if (Rectangle.x + Rectangle.width - MinDisplaySize <= 0)
		{
			return false;
		}

		if (Rectangle.y + Rectangle.height - MinDisplaySize <= 0)
		{
			return false;
		}

		if (Rectangle.x + MinDisplaySize > Screen.width)
		{
			return false;
		}

		if (Rectangle.y + MinDisplaySize > Screen.height)
		{
			return false;
		}

		return true;
	}

	public static Rect GetCombineRect(Rect[] Rectangles)
	{
		// Uses the same seed trick as GetScreenRect, over right and bottom edges of whole
		// rectangles. An empty array skips the loop and returns width -x and height -y, which
		// IsWorthDisplaying rejects.
		Rect CombineRect = new Rect(DefaultRect);

		for (int i = 0; i < Rectangles.Length; i++)
		{
			float RectRightBounds = Rectangles[i].x + Rectangles[i].width;
			float RectBottomBounds = Rectangles[i].y + Rectangles[i].height;

			if (Rectangles[i].x <= CombineRect.x)
			{
				CombineRect.x = Rectangles[i].x;
			}

			if (Rectangles[i].y <= CombineRect.y)
			{
				CombineRect.y = Rectangles[i].y;
			}

			if (RectRightBounds >= CombineRect.width)
			{
				CombineRect.width = RectRightBounds;
			}

			if (RectBottomBounds >= CombineRect.height)
			{
				CombineRect.height = RectBottomBounds;
			}
		}

		CombineRect.width = CombineRect.width - CombineRect.x;
		CombineRect.height = CombineRect.height - CombineRect.y;

		return CombineRect;
	}

	public static Rect GetGameObjectBoundingRect(GameObject GO, Camera Cam)
	{
		Renderer[] ObjectRenderers = GO.GetComponentsInChildren<Renderer>();
		List<Rect> ScreenRects = new List<Rect>();

		for (int i = 0; i < ObjectRenderers.Length; i++)
		{
			// activeSelf checks only the renderer's own object flag. The front test uses the
			// bounds centre, so a box straddling the camera plane can still pass.
			if (ObjectRenderers[i].gameObject.activeSelf && ObjectRenderers[i].isVisible)
			{
				if (InFrontOfCamera(Cam, ObjectRenderers[i].bounds.center))
				{
					// The world-space bounds centre and extents are paired with the renderer
					// transform's own axes.
					BoundingBox RendererBounds = new BoundingBox(ObjectRenderers[i].bounds.center, ObjectRenderers[i].bounds.extents, ObjectRenderers[i].transform.forward, ObjectRenderers[i].transform.right, ObjectRenderers[i].transform.up);
					Rect RendererScreenRect = RendererBounds.GetScreenRect(Cam);
					if (IsWorthDisplaying(RendererScreenRect, 6f))
					{
						ScreenRects.Add(RendererScreenRect);
					}
				}
			}
		}

		return GetCombineRect(ScreenRects.ToArray());
	}

	public static bool InFrontOfCamera(Camera Cam, Vector3 Position)
	{
		Vector3 PointDirection = (Position - Cam.transform.position).normalized;
		float Angle = Vector3.Angle(Cam.transform.forward, PointDirection);
		// Vector3.Angle only returns 0 to 180; 90 or more means the point is level with or
		// behind the camera.
		if (Angle >= 90 || Angle < 0)
		{
			return false;
		}

		return true;
	}

	public static void DrawBoundingPoints(GameObject GO, Camera Cam, float PointSize = 3f)
	{
		if (PointTex == null)
		{
			// Lazily creates the shared white pixel; DrawBoundingBox does the same, so whichever
			// runs first creates it.
			PointTex = new Texture2D(1, 1);
			PointTex.SetPixel(0, 0, Color.white);
			PointTex.Apply();
		}

		if (PointTex != null)
		{
			// With the default size 3 this is 2, so each 3x3 dot starts one pixel up and left of
			// the corner. The 1x1 pixel drawn after it marks the exact corner in a contrasting
			// colour, and GUI.color is restored afterwards.
			float HalfPointSize = PointSize - 1;

			Renderer[] ObjectRenderers = GO.GetComponentsInChildren<Renderer>();

			for (int i = 0; i < ObjectRenderers.Length; i++)
			{
				if (ObjectRenderers[i].gameObject.activeSelf && ObjectRenderers[i].isVisible)
				{
					if (InFrontOfCamera(Cam, ObjectRenderers[i].bounds.center))
					{
						BoundingBox RendererBounds = new BoundingBox(ObjectRenderers[i].bounds.center, ObjectRenderers[i].bounds.extents, ObjectRenderers[i].transform.forward, ObjectRenderers[i].transform.right, ObjectRenderers[i].transform.up);

						Rect RendererScreenRect = RendererBounds.GetScreenRect(Cam);
						if (IsWorthDisplaying(RendererScreenRect, 6f))
						{
							Vector2[] RenderPos = RendererBounds.GetScreenPositions(Cam);

							for (int x = 0; x < RenderPos.Length; x++)
							{
								GUI.DrawTexture(new Rect(RenderPos[x].x - (HalfPointSize / 2), RenderPos[x].y - (HalfPointSize / 2), PointSize, PointSize), PointTex);
								Color PrevGUIColour = GUI.color;
								GUI.color = DebugInfo.BestColour(PrevGUIColour);
								GUI.DrawTexture(new Rect(RenderPos[x].x, RenderPos[x].y, 1f, 1f), PointTex);
								GUI.color = PrevGUIColour;
							}
						}
					}
				}
			}
		}
	}

	public static void DrawBoundingBox(GameObject GO, Camera Cam, bool bSolid = false, bool bShowName = false, string Name = "")
	{
		if (PointTex == null)
		{
			PointTex = new Texture2D(1, 1);
			PointTex.SetPixel(0, 0, Color.white);
			PointTex.Apply();
		}

		Rect BoundingRect = GetGameObjectBoundingRect(GO, Cam);
		// An empty result still reaches IsWorthDisplaying, because its negative size makes it
		// unequal to DefaultRect.
		if (PointTex != null && BoundingRect != DefaultRect)
		{
			if (IsWorthDisplaying(BoundingRect, 6f))
			{
				if (bSolid)
				{
					GUI.DrawTexture(BoundingRect, PointTex, ScaleMode.StretchToFill);
				}
				else
				{
					GUI.DrawTexture(new Rect(BoundingRect.x, BoundingRect.y, BoundingRect.width, 1f), PointTex, ScaleMode.StretchToFill); //Top
					// The bottom strip gets one extra pixel of width so it also fills the corner
					// pixel at (x + width, y + height) next to the right strip.
					GUI.DrawTexture(new Rect(BoundingRect.x, BoundingRect.y + BoundingRect.height, BoundingRect.width + 1, 1f), PointTex, ScaleMode.StretchToFill); //Bottom
					GUI.DrawTexture(new Rect(BoundingRect.x, BoundingRect.y, 1f, BoundingRect.height), PointTex, ScaleMode.StretchToFill); //Left
					GUI.DrawTexture(new Rect(BoundingRect.x + BoundingRect.width, BoundingRect.y, 1f, BoundingRect.height), PointTex, ScaleMode.StretchToFill); //Right
				}

				if (bShowName)
				{
					Rect ShowNameRect = new Rect(BoundingRect);

					// The label sits directly under the box, 40 pixels high, widened by 200 and
					// shifted left by 100 so it stays centred with room for the text.
					ShowNameRect.y += BoundingRect.height;

					ShowNameRect.height = 40f;
					ShowNameRect.width += 200f;
					ShowNameRect.x -= 100;

					GUIStyle MyStyle = new GUIStyle(GUI.skin.label);
					MyStyle.alignment = TextAnchor.MiddleCenter;

					// An empty Name falls back to the GameObject's own name.
					if (Name == "")
					{
						GUI.Box(ShowNameRect, GO.name, MyStyle);
					}
					else
					{
						GUI.Box(ShowNameRect, Name, MyStyle);
					}
				}
			}
		}
	}
}
