/*
 * Builds the 2D grid model from width and height on Start and solves it once at that point. Each
 * later Optimize call solves stresses for the passive elements, maps them to jet colours and
 * raises GameResultUpdates with those colours and the elapsed seconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// The 2D program: the model the player paints, and a stress result for each finished stroke.
/// </summary>
public class GameController : MonoBehaviour
{
	public int width = 6;
	public int height = 4;
	public PainterCanvas painterCanvas;
	public List<Vec2i> forcedMaterials = new List<Vec2i>();
	/// <summary>
	/// Starts with an empty handler, so raising the event needs no null check.
	/// </summary>
	public event Action<TopologyOptimizationGameResult> GameResultUpdates = (TopologyOptimizationGameResult r) => { };

	TopOptModel model;

	void Start()
	{
		model = new TopOptModel(width, height);
		painterCanvas.UpdateTextureDiminsions(width, height, model, false);
		Optimize();
	}

	public void Optimize()
	{
		Stopwatch watch = Stopwatch.StartNew();
		float[] stress = Solver2D.Solve(model.PassiveElements);
		Color[] colors = new Color[stress.Length];
		for (int i = 0; i < stress.Length; i++) {
			colors[i] = ColorExt.GetJetColor(stress[i]);
		}
		GameResultUpdates(new TopologyOptimizationGameResult { stressColor = colors, time = (float)watch.Elapsed.TotalSeconds });
	}
}
