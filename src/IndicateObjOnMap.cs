/*
 * Ties this object to the first MiniMapMark in the scene that has no target when enabled, and
 * frees that mark on disable or destroy so another object can claim it.
 */
using UnityEngine;

public class IndicateObjOnMap : MonoBehaviour {

    MiniMapMark mark;
    public MiniMapMark Mark{
        get{return this.mark;}
    }

    private void OnEnable() {
        this.SetMarks ();
    }

    private void OnDisable() {
        if (this.mark) {
            this.mark.target = null;
            this.mark = null;
        }
    }

    private void OnDestroy() {
		if (this.mark) {
			this.mark.target = null;
		}
    }

    private void SetMarks() {
        MiniMapMark[] marks = FindObjectsOfType<MiniMapMark> ();
        foreach (MiniMapMark m in marks) {
            if (m.target == null) {
                m.target = this.transform;
                this.mark = m;
                return;
            }
        }
    }
}
