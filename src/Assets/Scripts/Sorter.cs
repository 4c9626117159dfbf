/*
 * Arranges the active children of this transform in a near-square grid of equal cells spanning the
 * sprite's width and height, centred on the object; inactive children and each z stay where they
 * are.
 */
using UnityEngine;

public class Sorter : MonoBehaviour
{
	public void Recount ()
	{
		UISprite sprite = GetComponent<UISprite>();
		int count = 0;
		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild(i).gameObject.activeSelf) {
				count++;
			}
		}
		if (count == 0) {
			return;
		}
		
		// Five active children give 3 columns and 2 rows, filled row by row from the top left.
		int columns = (int)System.Math.Ceiling(System.Math.Sqrt(count));
		int rows = (count + columns - 1) / columns;
		float cellWidth = (float)sprite.width / columns;
		float cellHeight = (float)sprite.height / rows;
		
		int k = 0;
		for (int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) {
				continue;
			}
			float x = cellWidth * (k % columns + 0.5f) - sprite.width / 2f;
			float y = sprite.height / 2f - cellHeight * (k / columns + 0.5f);
			child.localPosition = new Vector3(x, y, child.localPosition.z);
			k++;
		}
	}
}
