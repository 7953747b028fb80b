/*
 * Runs the in-game HUD and the pause menu. Each button object writes its own name into mButton
 * (see ClickJS), and a later AfterCall or SoundFunx call branches on that string. StopGame freezes
 * time, mutes the SFX audio and hides the HUD; SetActive shows the HUD again and restarts the
 * score label. The SFX field is only filled in SetActive, so SetActive, directly or through
 * SetStart, must run before StopGame, AfterCall or SoundFunx use it.
 */
using System;

[Serializable()]
public class BManager : UnityEngine.MonoBehaviour {
    
    /// <summary>
    /// Name of the last pressed button object, written by ClickJS. It is compared against fixed
    /// names such as BRest, BCont or BFx, and some branches reset it to none once they have acted
    /// on it.
    /// </summary>
    public string mButton;
    
    public UnityEngine.GameObject stage_name;
    
    public UnityEngine.GameObject stage_score;
    
    public UnityEngine.GameObject cam_change;
    
    public UnityEngine.GameObject joypad;
    
    public UnityEngine.GameObject menu_call;
    
    public UnityEngine.GameObject splash;
    
    public UnityEngine.GameObject splashout;
    
    /// <summary>
    /// When false, SetActive and SetDeactive never touch teleport, so it may be left unassigned.
    /// </summary>
    public bool telestage;
    
    public UnityEngine.GameObject teleport;
    
    /// <summary>
    /// A null BSfx tells SoundFunx that the three sound buttons have not been looked up yet.
    /// </summary>
    private UnityEngine.GameObject BSfx;
    
    private UnityEngine.GameObject BSnd;
    
    private UnityEngine.GameObject BMus;
    
    private UnityEngine.GameObject SFX;
    
    public virtual void AfterCall() {
        // Only the four named values act here; any other string, including none, does nothing.
        if (mButton == "BRest") {
            splashout.gameObject.SetActiveRecursively(true);
            SFX.GetComponent<UnityEngine.AudioSource>().mute = false;
        }
        else  {
            if (mButton == "BUndo") {
                SetActive();
            }
            else  {
                if (mButton == "BCont") {
                    SetActive();
                    // Resumes from the zero timeScale set by StopGame, at 1.2. mButton is then
                    // cleared, so a repeated call does nothing.
                    UnityEngine.Time.timeScale = 1.2f;
                    SFX.GetComponent<UnityEngine.AudioSource>().mute = false;
                    mButton = "none";
                }
                else  {
                    if (mButton == "BQuit") {
                        // Find returns null when no active GeneralSetup object exists, and this
                        // call would then throw.
                        UnityEngine.GameObject.Find("GeneralSetup").SendMessage("checkQuit");
                        splashout.gameObject.SetActiveRecursively(true);
                        UnityEngine.GameObject.Find("SFX").SendMessage("MusicLoader", 1);
                    }
                }
            }
        }
    }
    
    public virtual void StopGame() {
        // A timeScale of 0 stops any movement scaled by deltaTime, including the camera easing in
        // CamPos.
        UnityEngine.Time.timeScale = 0;
        SFX.GetComponent<UnityEngine.AudioSource>().mute = true;
        SetDeactive();
    }
    
    public virtual void SetStart() {
        SetActive();
        // Clears the static unblock flag on startwalk while the HUD is being shown.
        startwalk.unblock = false;
        splash.gameObject.SetActiveRecursively(false);
    }
    
    public virtual void SetActive() {
        // SFX is found again on every call, and this is the only place the field is set.
        SFX = UnityEngine.GameObject.Find("SFX");
        stage_name.gameObject.SetActiveRecursively(true);
        stage_score.gameObject.SetActiveRecursively(true);
        cam_change.gameObject.SetActiveRecursively(true);
        joypad.gameObject.SetActiveRecursively(true);
        menu_call.gameObject.SetActiveRecursively(true);
        if (telestage) {
            teleport.gameObject.SetActiveRecursively(true);
        }
        var ScoreLabel = UnityEngine.GameObject.Find("ScoreLabel");
        // RunScore is sent each time the HUD is shown, so resuming from pause restarts the score
        // label too.
        ScoreLabel.SendMessage("RunScore");
    }
    
    public virtual void SetDeactive() {
        stage_name.gameObject.SetActiveRecursively(false);
        stage_score.gameObject.SetActiveRecursively(false);
        cam_change.gameObject.SetActiveRecursively(false);
        joypad.gameObject.SetActiveRecursively(false);
        menu_call.gameObject.SetActiveRecursively(false);
        if (telestage) {
            teleport.gameObject.SetActiveRecursively(false);
        }
    }
    
    public virtual void Restart() {
        // Reloads the current scene by name, which rebuilds its objects and resets this
        // component's fields.
        UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
    }
    
    public virtual void SoundFunx() {
        // The first call finds the buttons and, when audio is already muted, sends Set true to the
        // sound button. It also clears mButton, so the name that triggered this call runs none of
        // the branches below.
        if (BSfx == null) {
            mButton = "none";
            BSfx = UnityEngine.GameObject.Find("BFx");
            BSnd = UnityEngine.GameObject.Find("BSound");
            BMus = UnityEngine.GameObject.Find("BMusic");
            if (SFX.GetComponent<sfx_driver>().isMute) {
                BSnd.SendMessage("Set", true);
            }
        }
        if (mButton == "BFx") {
            // BFx and BMusic switch each other: the pressed button loses its collider and the
            // other one regains it, so only the choice not in use can be clicked.
            BSfx.collider.enabled = false;
            BMus.collider.enabled = true;
            SFX.GetComponent<sfx_driver>().AudioSwitch(true);
            SFX.GetComponent<sfx_driver>().isSound = true;
            BSnd.SendMessage("Set", false);
            mButton = "none";
            SFX.GetComponent<UnityEngine.AudioSource>().mute = false;
        }
        else  {
            if (mButton == "BSound") {
                // Toggles the global listener volume between 0 and 1 and keeps isMute matching it;
                // LevelSetup reads isMute to apply silence again in a new level. mButton is left
                // as BSound.
                if (UnityEngine.AudioListener.volume != 0) {
                    UnityEngine.AudioListener.volume = 0;
                    SFX.GetComponent<sfx_driver>().isMute = true;
                }
                else  {
                    UnityEngine.AudioListener.volume = 1;
                    SFX.GetComponent<sfx_driver>().isMute = false;
                }
            }
            else  {
                if (mButton == "BMusic") {
                    BSfx.collider.enabled = true;
                    BMus.collider.enabled = false;
                    SFX.GetComponent<sfx_driver>().AudioSwitch(false);
                    SFX.GetComponent<sfx_driver>().isSound = false;
                    BSnd.SendMessage("Set", false);
                    mButton = "none";
                    SFX.GetComponent<UnityEngine.AudioSource>().mute = false;
                }
            }
        }
    }
}
