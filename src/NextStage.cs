/*
 * Empty component: its Start and Update hooks do nothing.
 */
using System;

[Serializable()]
public class NextStage : UnityEngine.MonoBehaviour {
    
    public virtual void Start() {
    }
    
    public virtual void Update() {
    }
}
