/*
 * Places the children every frame, in edit mode too, on a grid of four columns laid out along two
 * fixed directions from startPoint.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HomeStageSort : MonoBehaviour {

    public Vector3 startPoint;
    public float spaceX;
    public float spaceY;

    // Update is called once per frame
    void Update() {
        Refresh();
    }

    void Refresh() {
        Vector3 lb = new Vector3(272f, 140f, 0f).normalized;
        Vector3 rb = -(Quaternion.AngleAxis(74f, Vector3.right) * Quaternion.AngleAxis(90f, Vector3.forward) * lb);
        for (int i = 0; i < transform.childCount; i++) {
            // Rows step back along lb and columns forward along rb, each by spaceX + spaceY; child
            // 5 is at row 1, column 1.
            int row = i / 4;
            int column = i % 4;
            Vector3 pos = startPoint - (row * lb * spaceY) - (row * spaceX * lb);
            pos = pos + (column * rb * spaceY) + (column * spaceX * rb);
            transform.GetChild(i).localPosition = pos;
        }
    }
}
