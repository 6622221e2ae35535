/*
 * Holds one named, coloured amount for the segmented graph, with static helpers that pick the
 * entry with the largest Amount and sum all Amounts.
 */
using UnityEngine;
using System.Collections.Generic;

public class GraphData
{
	public float Amount = 0f;
	public string Name = "";
	public Color Colour = new Color(0.75f, 0.75f, 0.75f);

	public GraphData(float pAmount, string pName)
	{
		Amount = pAmount;
		Name = pName;
	}

	public GraphData(float pAmount, string pName, Color pColour)
	{
		Amount = pAmount;
		Name = pName;
		Colour = pColour;
	}

	public static GraphData GetLargestGraphIndex(List<GraphData> Points)
	{
		if (Points.Count > 0)
		{
			// The search starts at zero, so if no Amount is positive the first entry is returned.
			// Ties keep the earliest entry, and an empty list yields a new zero entry in the
			// default grey.
			float SavedGraphAmount = 0;
			int SavedIndex = 0;

			for (int i = 0; i < Points.Count; i++)
			{
				if (Points[i].Amount > SavedGraphAmount)
				{
					SavedGraphAmount = Points[i].Amount;
					SavedIndex = i;
				}
			}

			return Points[SavedIndex];
		}

		return new GraphData(0.0f, "");
	}

	public static float GetTotalGraphAmount(List<GraphData> Points)
	{
		float TotalValue = 0;
		// An empty list sums to 0.
		for (int i = 0; i < Points.Count; i++)
		{
			TotalValue += Points[i].Amount;
		}

		return TotalValue;
	}
}
