/*
 * UI vertex effect that shades a graphic from bottomColor at its lowest vertex to topColor at its
 * highest.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;
	[SerializeField]
	private Color32 bottomColor = Color.black;
	public override void ModifyVertices(List<UIVertex> vertexList){
		if (!IsActive() || vertexList.Count == 0){
			return;
		}
		int count = vertexList.Count;
		float bottomY = vertexList[0].position.y;
		float topY = vertexList[0].position.y;
		// The first pass finds the lowest and highest vertex y, starting from vertex 0.
		for (var i = 1; i < count; i++) {
			float y = vertexList[i].position.y;
			if (y > topY) {
				topY = y;
			}
			else if (y < bottomY) {
				bottomY = y;
			}
		}
		float uiElementHeight = topY - bottomY;
		for (var i = 0; i < count; i++) {
			UIVertex uiVertex = vertexList[i];
			// Each colour is lerped by the vertex's height fraction; with y from -50 to 50, a
			// vertex at 0 gets 0.5, halfway between the colours.
			uiVertex.color = Color32.Lerp (bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
			vertexList[i] = uiVertex;
		}
	}
}
