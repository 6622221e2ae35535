/*
 * Draws IMGUI debug graphs inside a given screen rectangle: a dark backdrop, a grey plot area
 * inset by margins, max and min labels at the left, one column per point, and a name and value
 * label along the bottom. The segmented graph plots GraphData entries in their own colours, scaled
 * between MinValue and the largest Amount. The line graph appends a new float to a history with
 * fixed limits and returns that list so the caller can pass it back next frame. Both trim the
 * caller's list in place, scale margins and fonts against a 1080-pixel-high layout, and show the
 * value under the mouse. Both end with GUI.color set to white.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugInfo : MonoBehaviour
{
	private static Texture2D PointTex;

	//#########################
	//Public Methods
	#region Public Methods

	private static float ScaleHeight(float Value)
	{
		// Converts a size laid out for a 1080-pixel-high screen; on a 720-pixel screen
		// ScaleHeight(30) is 20.
		return (Value / 1080) * Screen.height;
	}

	public static void DrawSegmentedGraph(Rect Position, string GraphName, List<GraphData> Points, float MinValue, bool bSolid, float MinPixelWidth = 1f)
	{
		// Uses white as the default text colour.
		DrawSegmentedGraph(Position, GraphName, Points, MinValue, bSolid, Color.white, MinPixelWidth);
	}

	public static void DrawSegmentedGraph(Rect Position, string GraphName, List<GraphData> Points, float MinValue, bool bSolid, Color TextColour, float MinPixelWidth = 1f)
	{
		if (MinPixelWidth < 1f)
		{
			MinPixelWidth = 1f;
		}

		// Total and maximum are taken before the trim below, so points removed this call still
		// count in the total label and the scale. An empty list gives a maximum of 0 in the
		// default grey.
		float TotalGraphAmount = GraphData.GetTotalGraphAmount(Points);
		float MaxValue = GraphData.GetLargestGraphIndex(Points).Amount;
		Color GraphColour = GraphData.GetLargestGraphIndex(Points).Colour;

		if (PointTex == null)
		{
			PointTex = new Texture2D(1, 1);
			PointTex.SetPixel(0, 0, Color.white);
			PointTex.Apply();
		}

		if (PointTex != null)
		{
			GUI.color = new Color(0f, 0f, 0f, 0.55f);
			GUI.DrawTexture(Position, PointTex, ScaleMode.StretchToFill);
			Rect GraphRect = new Rect(Position);
			// At 1080 pixels the plot is inset 35 on the left, 5 on the right, 5 at the top and 25
			// at the bottom, leaving room for labels.
			GraphRect.x += ScaleHeight(35);
			GraphRect.width -= ScaleHeight(40);
			GraphRect.y += ScaleHeight(5);
			GraphRect.height -= ScaleHeight(30);

			GUI.color = new Color(0.5f, 0.5f, 0.5f, 0.55f);
			GUI.DrawTexture(GraphRect, PointTex, ScaleMode.StretchToFill);

			// Keeps at most width / MinPixelWidth - 1 points by removing the oldest from the
			// front. Example: width 400 and MinPixelWidth 2 allow 199, so 205 points lose 6.
			if (Points.Count > GraphRect.width / MinPixelWidth - 1f)
			{
				float RemovePointAmount = GraphRect.width / MinPixelWidth - 1f - Points.Count;
				for (int i = 0; i < -RemovePointAmount; i++)
				{
					Points.RemoveAt(0);
				}
			}

			GUIStyle GraphStyle = new GUIStyle(GUI.skin.label);
			GraphStyle.alignment = TextAnchor.MiddleLeft;
			GraphStyle.fontSize = (int)ScaleHeight(10);
			GUI.color = TextColour;

			Rect MaxRect = new Rect(Position);
			MaxRect.x += ScaleHeight(5);
			MaxRect.width = ScaleHeight(30);
			MaxRect.y += ScaleHeight(5);
			MaxRect.height = ScaleHeight(15);
			GUI.Label(MaxRect, MaxValue.ToString("F2"), GraphStyle);

			MaxRect.y += GraphRect.height;
			MaxRect.y -= MaxRect.height;
			GUI.Label(MaxRect, MinValue.ToString("F2"), GraphStyle);

			bool bMouseOverPoint = false;
			int MouseOverIndex = 0;
			Vector2 MouseOverPos = Vector2.zero;
			// An empty list makes this infinite, but then the loop body never runs.
			float PointWidthAmount = GraphRect.width / Points.Count;
			for (int i = 0; i < Points.Count; i++)
			{
				GUI.color = Points[i].Colour;

				float XPos = GraphRect.x + (i * PointWidthAmount);
				float YPos = 0f;

				// Overall YPos = top + height - (Amount - Min) * (height - 1) / Range. Example:
				// top 100, height 101, range 0 to 10 and Amount 5 give 151, and after the shift
				// below 150. Amount 10 lands on the top row, 100. An equal Min and Max puts every
				// point at the bottom.
				float Range = MaxValue - MinValue;
				if (Range == 0) //Min and Max are the same amount
				{
					YPos = GraphRect.y;
				}
				else
				{
					float GraphHeightSize = GraphRect.y - (GraphRect.y + (GraphRect.height - 1));
					YPos = (Points[i].Amount - MinValue) * (GraphHeightSize) / Range + GraphRect.y;
				}

				YPos = -YPos;
				YPos += GraphRect.y;
				YPos = GraphRect.height + GraphRect.y - YPos;

				float DrawHeight = 1f;

				if (bSolid)
				{
					// Despite its name, this is the distance from the top. The bar runs from the
					// point to the bottom with one extra pixel; for Amount 5 above it is 101 - 51
					// + 1 = 51 high. A value equal to MinValue stays a 1-pixel line.
					float YPosFromBottom = YPos - GraphRect.y;
					DrawHeight = GraphRect.height - YPosFromBottom;
					if (Points[i].Amount == MinValue)
					{
						DrawHeight = 1f;
					}
					else
					{
						DrawHeight++;
					}
				}

				YPos -= 1f;
				GUI.DrawTexture(new Rect(XPos, YPos, PointWidthAmount, DrawHeight), PointTex, ScaleMode.StretchToFill);

				GUI.color = BestColour(Points[i].Colour);
				// A 1-pixel cap in a contrasting colour sits just above each column's top.
				GUI.DrawTexture(new Rect(XPos, YPos - 1, PointWidthAmount, 1), PointTex, ScaleMode.StretchToFill);

				if (Event.current.mousePosition.y >= GraphRect.y && Event.current.mousePosition.y <= GraphRect.y + GraphRect.height)
				{
					// Column edges are truncated to ints, so neighbours can share a boundary
					// pixel, and the later column wins because it overwrites the hover index.
					if (Event.current.mousePosition.x >= (int)XPos && Event.current.mousePosition.x <= (int)XPos + (int)PointWidthAmount)
					{
						float YHeight = YPos - 1f;
						float PointSize = 3f;
						// A solid graph tints the whole hovered bar with a translucent contrasting
						// colour; otherwise a 3-pixel marker is drawn at the line.
						if (bSolid)
						{
							YHeight = YPos;
							PointSize = DrawHeight;

							Color Colour = BestColour(Points[i].Colour);
							Colour.a = 0.25f;
							GUI.color = Colour;
						}

						GUI.DrawTexture(new Rect(XPos, YHeight, PointWidthAmount, PointSize), PointTex, ScaleMode.StretchToFill);

						bMouseOverPoint = true;
						MouseOverIndex = i;
						MouseOverPos = new Vector2(XPos, YPos);
					}
				}

			}

			if (bMouseOverPoint)
			{
				Rect PointInfoRect = new Rect(MaxRect);

				PointInfoRect.width = ScaleHeight(50);
				PointInfoRect.height = ScaleHeight(50);

				// The tooltip is centred on the hovered column and starts a quarter of its height
				// below the point. The clamp keeps it inside the plot, leaving room at the bottom
				// for the value and the name, which sits 30 lower.
				PointInfoRect.x = MouseOverPos.x + (PointWidthAmount / 2) - (PointInfoRect.width / 2);
				float PointHeightOffset = PointInfoRect.height / 4;
				PointInfoRect.y = MouseOverPos.y + (PointHeightOffset);

				GraphStyle.alignment = TextAnchor.UpperCenter;
				GraphStyle.fontSize = (int)ScaleHeight(15);

				GUI.color = BestColour(Points[MouseOverIndex].Colour);

				PointInfoRect.y = Mathf.Clamp(PointInfoRect.y, (GraphRect.y + PointHeightOffset), GraphRect.y + GraphRect.height - (PointHeightOffset * 6));
				GUI.Label(PointInfoRect, Points[MouseOverIndex].Amount.ToString("F2"), GraphStyle);

				PointInfoRect.y += ScaleHeight(30);
				PointInfoRect.x -= ScaleHeight(30);
				PointInfoRect.width += ScaleHeight(60);

				GUI.Label(PointInfoRect, Points[MouseOverIndex].Name, GraphStyle);
			}

			GraphStyle.fontSize = (int)ScaleHeight(20);
			GraphStyle.alignment = TextAnchor.MiddleLeft;

			// Draws a strip along the bottom of the backdrop, with the graph name on the left and,
			// on the right, the total in the colour of the largest entry.
			Rect GraphNameRect = new Rect(Position);
			GraphNameRect.x += ScaleHeight(35);
			GraphNameRect.width -= ScaleHeight(40);
			GraphNameRect.height = ScaleHeight(25);
			GraphNameRect.y += Position.height;
			GraphNameRect.y -= GraphNameRect.height;

			GUI.color = TextColour;
			GUI.Label(GraphNameRect, GraphName, GraphStyle);

			GraphStyle.alignment = TextAnchor.MiddleRight;

			GUI.color = GraphColour;
			GUI.Label(GraphNameRect, TotalGraphAmount.ToString("F2"), GraphStyle);

			GUI.color = Color.white;
		}
	}

	public static List<float> DrawLineGraph(Rect Position, string GraphName, List<float> Points, float NewPoint, float MinValue, float MaxValue, bool bSolid)
	{
		// Uses a green line and white text by default.
		return DrawLineGraph(Position, GraphName, Points, NewPoint, MinValue, MaxValue, bSolid, Color.green, Color.white);
	}

	public static List<float> DrawLineGraph(Rect Position, string GraphName, List<float> Points, float NewPoint, float MinValue, float MaxValue, bool bSolid, Color LineColour, Color TextColour)
	{
		if (PointTex == null)
		{
			PointTex = new Texture2D(1, 1);
			PointTex.SetPixel(0, 0, Color.white);
			PointTex.Apply();
		}

		if (PointTex != null)
		{
			GUI.color = new Color(0f, 0f, 0f, 0.55f);
			GUI.DrawTexture(Position, PointTex, ScaleMode.StretchToFill);
			Rect GraphRect = new Rect(Position);
			GraphRect.x += ScaleHeight(35);
			GraphRect.width -= ScaleHeight(40);
			GraphRect.y += ScaleHeight(5);
			GraphRect.height -= ScaleHeight(30);

			GUI.color = new Color(0.5f, 0.5f, 0.5f, 0.55f);
			GUI.DrawTexture(GraphRect, PointTex, ScaleMode.StretchToFill);

			// Allows one pixel column per point. Trimming happens before the append, so a 300-wide
			// plot holds 300 points after each call.
			if (Points.Count > GraphRect.width - 1f)
			{
				float RemovePointAmount = GraphRect.width - 1f - Points.Count;
				for (int i = 0; i < -RemovePointAmount; i++)
				{
					Points.RemoveAt(0);
				}
			}

			Points.Add(NewPoint);

			GUIStyle GraphStyle = new GUIStyle(GUI.skin.label);
			GraphStyle.alignment = TextAnchor.MiddleLeft;
			GraphStyle.fontSize = (int)ScaleHeight(10);
			GUI.color = TextColour;

			Rect MaxRect = new Rect(Position);
			MaxRect.x += ScaleHeight(5);
			MaxRect.width = ScaleHeight(30);
			MaxRect.y += ScaleHeight(5);
			MaxRect.height = ScaleHeight(15);
			// Shifting up by half the label height centres the max label on the plot's top edge;
			// moving down by the plot height puts the min label at the bottom edge.
			MaxRect.y -= MaxRect.height / 2;
			GUI.Label(MaxRect, MaxValue.ToString("F2"), GraphStyle);

			MaxRect.y += GraphRect.height;
			GUI.Label(MaxRect, MinValue.ToString("F2"), GraphStyle);

			bool bMouseOverPoint = false;
			int MouseOverIndex = 0;
			Vector2 MouseOverPos = Vector2.zero;
			for (int i = 0; i < Points.Count; i++)
			{
				GUI.color = LineColour;

				// Oldest points are on the left, one pixel apart, and the newest is at the right
				// end.
				float XPos = GraphRect.x + i;
				float YPos = 0f;

				float Range = MaxValue - MinValue;
				if (Range == 0) //Min and Max are the same amount
				{
					YPos = GraphRect.y;
				}
				else
				{
					float GraphHeightSize = GraphRect.y - (GraphRect.y + (GraphRect.height - 1));
					YPos = (Points[i] - MinValue) * (GraphHeightSize) / Range + GraphRect.y;
				}

				YPos = -YPos;
				YPos += GraphRect.y;
				YPos = GraphRect.height + GraphRect.y - YPos;

				float DrawHeight = 1f;

				if (bSolid)
				{
					float YPosFromBottom = YPos - GraphRect.y;
					DrawHeight = GraphRect.height - YPosFromBottom;
					if (Points[i] == MinValue)
					{
						DrawHeight = 1f;
					}
					else
					{
						DrawHeight++;
					}
				}

				YPos -= 1f;
				GUI.DrawTexture(new Rect(XPos, YPos, 1, DrawHeight), PointTex, ScaleMode.StretchToFill);

				GUI.color = BestColour(LineColour);
				GUI.DrawTexture(new Rect(XPos, YPos - 1, 1, 1), PointTex, ScaleMode.StretchToFill);

				if (Event.current.mousePosition.y >= GraphRect.y && Event.current.mousePosition.y <= GraphRect.y + GraphRect.height)
				{
					// The mouse x must equal the truncated column x exactly. The marker uses the
					// contrasting colour still set for the cap.
					if (Event.current.mousePosition.x == (int)XPos)
					{
						GUI.DrawTexture(new Rect(XPos - 1, YPos - 1, 3, 3), PointTex, ScaleMode.StretchToFill);

						bMouseOverPoint = true;
						MouseOverIndex = i;
						MouseOverPos = new Vector2(XPos, YPos);
					}
				}

			}

			if (bMouseOverPoint)
			{
				Rect PointInfoRect = new Rect(MaxRect);

				PointInfoRect.width = ScaleHeight(50);
				PointInfoRect.height = ScaleHeight(50);

				PointInfoRect.x = MouseOverPos.x - (PointInfoRect.width / 2);
				float PointHeightOffset = PointInfoRect.height / 4;
				PointInfoRect.y = MouseOverPos.y + (PointHeightOffset);

				GraphStyle.alignment = TextAnchor.UpperCenter;
				GraphStyle.fontSize = (int)ScaleHeight(15);

				GUI.color = BestColour(LineColour);

				// Only one tooltip line is drawn, so the bottom clamp leaves two offsets of room
				// rather than six.
				PointInfoRect.y = Mathf.Clamp(PointInfoRect.y, (GraphRect.y + PointHeightOffset), GraphRect.y + GraphRect.height - (PointHeightOffset * 2));
				GUI.Label(PointInfoRect, Points[MouseOverIndex].ToString("F2"), GraphStyle);
				GUI.color = LineColour;
			}

			GraphStyle.fontSize = (int)ScaleHeight(20);
			GraphStyle.alignment = TextAnchor.MiddleLeft;

			Rect GraphNameRect = new Rect(Position);
			GraphNameRect.x += ScaleHeight(35);
			GraphNameRect.width -= ScaleHeight(40);
			GraphNameRect.height = ScaleHeight(25);
			GraphNameRect.y += Position.height;
			GraphNameRect.y -= GraphNameRect.height;

			GUI.color = TextColour;
			GUI.Label(GraphNameRect, GraphName, GraphStyle);

			GraphStyle.alignment = TextAnchor.MiddleRight;

			GUI.color = LineColour;
			// The right-hand label shows the value added this call, not a total.
			GUI.Label(GraphNameRect, NewPoint.ToString("F2"), GraphStyle);

			GUI.color = Color.white;
		}

		// Returns the same list instance that was trimmed and extended.
		return Points;
	}

	public static Color BestColour(Color pColour)
	{
		// Unity's grayscale weights green most, so Color.green (about 0.59) gets a black contrast
		// colour and dark colours get white.
		if (pColour.grayscale > 0.5f)
		{
			return Color.black;
		}

		return Color.white;
	}
	#endregion
	//#########################
}
