/*
 * Lets a child button report its GameObject name to the parent's BManager; SetName also runs the
 * sound handling straight away.
 */
using System;

[Serializable()]
public class ClickJS : UnityEngine.MonoBehaviour {
    
    public virtual void myClick() {
        transform.parent.GetComponent<BManager>().mButton = this.gameObject.name;
    }
    
    public virtual void SetName() {
        transform.parent.GetComponent<BManager>().mButton = this.gameObject.name;
        transform.parent.GetComponent<BManager>().SoundFunx();
    }
}
