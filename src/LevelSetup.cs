/*
 * Prepares a level object as it loads. It loads textures and a per-level lightmap from Resources
 * onto the object's two materials, applies a stored mute again and moves the 2D UI root down. On
 * Start it asks the SFX object to load music.
 */
using System;

[Serializable()]
public class LevelSetup : UnityEngine.MonoBehaviour {
    
    public virtual void Awake() {
        var level = this.gameObject;
        // Reading renderer.materials gives this renderer its own material instances, so these
        // changes do not alter the shared assets.
        var target = this.renderer.materials[0];
        target.mainTexture = UnityEngine.Resources.Load("LevelRes/tilewall") as UnityEngine.Texture;
        target = this.renderer.materials[1];
        target.mainTexture = UnityEngine.Resources.Load("LevelRes/sasuh") as UnityEngine.Texture;
        target = this.renderer.materials[0];
        // The lightmap path uses the object's name: an object named L1 loads LevelRes/L1_shade for
        // both materials.
        target.SetTexture("_LightMap", UnityEngine.Resources.Load("LevelRes/" + level.name + "_shade") as UnityEngine.Texture);
        target = this.renderer.materials[1];
        target.SetTexture("_LightMap", UnityEngine.Resources.Load("LevelRes/" + level.name + "_shade") as UnityEngine.Texture);
        if (UnityEngine.GameObject.Find("SFX").GetComponent<sfx_driver>().isMute) {
            UnityEngine.AudioListener.volume = 0;
        }
        var t = UnityEngine.GameObject.Find("UI Root (2D)");
        // Only the UI root's Y is changed, to -200; X and Z are kept.
        var pos = new UnityEngine.Vector3(t.transform.localPosition.x, -200, t.transform.localPosition.z);
        t.transform.localPosition = pos;
    }
    
    public virtual void Start() {
        UnityEngine.GameObject.Find("SFX").SendMessage("MusicLoader", 3);
        if (!UnityEngine.GameObject.Find("SFX").GetComponent<sfx_driver>().isSound) {
            UnityEngine.GameObject.Find("SFX").GetComponent<sfx_driver>().music = true;
        }
    }
}
