/*
 * Moves a character's stoper transform toward a marker one step per frame while startwalk.unblock
 * is false and anirots.ani_wait is not set. On arrival it snaps the stoper onto the marker and
 * sets startwalk.unblock, which hands control back. The static c_type chooses the start, walk and
 * stop clip names and the speed profile. The per-frame step in Speed follows the playing clip's
 * normalized time. The static flags itstart, itstop, tblock and swblock are shared by every
 * instance. The sound methods use the object that Awake finds by name, so Awake must run before
 * any of them.
 */
using System;

[Serializable]
public class tesmove : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Target transform. Its rounded yaw picks the axis and direction of travel, and its x and z
    /// are where the stoper ends each move.
    /// </summary>
    public UnityEngine.Transform marker;
    /// <summary>
    /// Moved each frame along its own forward vector by Speed until it reaches the marker.
    /// </summary>
    public UnityEngine.Transform stoper;
    [NonSerialized]
    public static bool itstop;
    [NonSerialized]
    public static bool swblock;
    [NonSerialized]
    public static float Speed;
    /// <summary>
    /// Together with b, holds positions along the travel axis, ordered so that a &lt; b means the
    /// stoper still has distance left. For a yaw other than 0, 90, 180 or 270, both keep last
    /// frame's values.
    /// </summary>
    public float a;
    public float b;
    [NonSerialized]
    public static string c_type;
    public string s_type;
    /// <summary>
    /// Stop clip name, cross-faded on arrival or when movement is blocked; shlStop and shrStop set
    /// it, but Update overwrites it on each moving frame from c_type.
    /// </summary>
    public string st_type;
    [NonSerialized]
    public static string w_type;
    /// <summary>
    /// Normalized time of the start clip below which the stoper is held still and the clip runs at
    /// a_speed.
    /// </summary>
    public float n_time;
    public float a_speed;
    /// <summary>
    /// Incremented in the arrival branch, which then sets startwalk.unblock, so it rises once per
    /// arrival until that flag is cleared again.
    /// </summary>
    public int move_count = 1;
    public string ax_is;
    public UnityEngine.GameObject joypad;
    public bool play = true;
    [NonSerialized]
    public static bool tblock;
    public UnityEngine.GameObject SFX;
    [NonSerialized]
    public static bool itstart = true;

    /// <summary>
    /// Finds the object named "SFX", which every sound method below reads, clears swblock so
    /// Update's movement handling runs, and resets the shared profile to "start".
    /// </summary>
    public virtual void Awake()
    {
        this.SFX = UnityEngine.GameObject.Find("SFX");
        this.st_type = "lstop";
        tesmove.swblock = false;
        tesmove.c_type = "start";
    }

    public virtual void AudioPlay()
    {
        // Looks up sfx_driver on each call, so the SFX object found in Awake must carry that
        // component.
        sfx_driver driver = (sfx_driver)this.SFX.GetComponent(typeof(sfx_driver));
        driver.SFX_player(driver.steps);
    }

    public virtual void StopBox()
    {
        // Called on arrival for profiles that are still not "start" when no button is held; the
        // box-moving sound is stopped before the bang is played.
        sfx_driver driver = (sfx_driver)this.SFX.GetComponent(typeof(sfx_driver));
        driver.AudioStop(driver.movebox);
        driver.SFX_player(driver.boxbang);
    }

    public virtual void BangBang()
    {
        sfx_driver driver = (sfx_driver)this.SFX.GetComponent(typeof(sfx_driver));
        driver.AudioStop(driver.movebox);
        driver.SFX_player(driver.boxbang);
    }

    public virtual void portalsteps()
    {
        sfx_driver driver = (sfx_driver)this.SFX.GetComponent(typeof(sfx_driver));
        driver.SFX_player(driver.portalsteps);
    }

    public virtual void scare()
    {
        sfx_driver driver = (sfx_driver)this.SFX.GetComponent(typeof(sfx_driver));
        driver.SFX_player(driver.scare);
    }

    public virtual void untblock()
    {
        tesmove.tblock = false;
    }

    public virtual void shlStop()
    {
        this.st_type = "lstop";
    }

    public virtual void shrStop()
    {
        this.st_type = "rstops";
    }

    public virtual void Update()
    {
        // Falls back to a slow idle loop whenever the Animation component has nothing playing,
        // which also releases tblock.
        if (!this.animation.isPlaying)
        {
            if (tesmove.tblock)
            {
                tesmove.tblock = false;
            }
            this.animation["idle1"].speed = 0.2f;
            this.animation.CrossFade("idle1");
        }
        // When swblock is set, all movement handling below is skipped.
        if (!tesmove.swblock)
        {
            if (!UnityEngine.Input.GetMouseButton(0))
            {
                if (!startwalk.unblock && tesmove.c_type == "start")
                {
                    tesmove.tblock = true;
                }
            }
            // The arrival branch sets startwalk.unblock, which ends this block on later frames.
            if (!startwalk.unblock && !anirots.ani_wait)
            {
                tesmove.itstop = true;
                // Rounding absorbs float drift, so 89.98 counts as 90, meaning travel along +x
                // with a from the stoper and b from the marker. At 270 the two swap for travel
                // along −x, and 0 and 180 do the same on z.
                float angle = UnityEngine.Mathf.Round(this.marker.localEulerAngles.y);
                if (angle == 90)
                {
                    this.a = this.stoper.position.x;
                    this.b = this.marker.position.x;
                }
                else
                {
                    if (angle == 270)
                    {
                        this.a = this.marker.position.x;
                        this.b = this.stoper.position.x;
                    }
                    else
                    {
                        if (angle == 0)
                        {
                            this.a = this.stoper.position.z;
                            this.b = this.marker.position.z;
                        }
                        else
                        {
                            if (angle == 180)
                            {
                                this.a = this.marker.position.z;
                                this.b = this.stoper.position.z;
                            }
                        }
                    }
                }
                // The start, sdrag and fallback profiles set a base Speed of 36 units per second.
                // The trip profiles leave Speed as it was and clear itstart, so their start clip
                // is never cross-faded.
                string moveType = tesmove.c_type;
                if (moveType == "start")
                {
                    this.s_type = "start";
                    this.st_type = "rstops";
                    tesmove.w_type = "walks";
                    this.n_time = 0.5f;
                    this.a_speed = 0.9f;
                    tesmove.Speed = 36f * UnityEngine.Time.deltaTime;
                }
                else
                {
                    if (moveType == "sdrag")
                    {
                        this.s_type = "sdrag";
                        this.st_type = "dstop";
                        tesmove.w_type = "drag";
                        this.n_time = 0.8f;
                        this.a_speed = 1.2f;
                        tesmove.Speed = 36f * UnityEngine.Time.deltaTime;
                    }
                    else
                    {
                        if (moveType == "swstrip")
                        {
                            this.s_type = "start";
                            this.st_type = "swsr";
                            tesmove.w_type = "swsr";
                            this.n_time = 0.35f;
                            this.a_speed = 0.9f;
                            tesmove.itstart = false;
                        }
                        else
                        {
                            if (moveType == "swltrip")
                            {
                                this.s_type = "start";
                                this.st_type = "swsl";
                                tesmove.w_type = "swsl";
                                this.n_time = 0.35f;
                                this.a_speed = 0.9f;
                                tesmove.itstart = false;
                            }
                            else
                            {
                                this.s_type = "start";
                                tesmove.w_type = "walks";
                                this.n_time = 0.5f;
                                this.a_speed = 0.9f;
                                this.st_type = "rstops";
                                tesmove.Speed = 36f * UnityEngine.Time.deltaTime;
                            }
                        }
                    }
                }
                if (tesmove.itstart)
                {
                    this.animation.CrossFade(this.s_type);
                }
                if (this.a < this.b)
                {
                    if (this.animation.IsPlaying(this.s_type))
                    {
                        // Before n_time the stoper holds still while the clip winds up. For
                        // example, with "start", Speed is 0 until half the clip has played, then
                        // 24 units per second, and itstart is cleared.
                        if (this.animation[this.s_type].normalizedTime < this.n_time)
                        {
                            this.animation[this.s_type].speed = this.a_speed;
                            tesmove.Speed = 0;
                        }
                        else
                        {
                            tesmove.Speed = 24f * UnityEngine.Time.deltaTime;
                            tesmove.itstart = false;
                        }
                        this.stoper.position = this.stoper.position + this.stoper.forward * tesmove.Speed;
                    }
                    else
                    {
                        // Once the start clip is not playing, plain profiles move by the 36 units
                        // per second set above. Trip profiles instead derive Speed from their own
                        // clip's normalized time.
                        if (!tesmove.itstart)
                        {
                            if (tesmove.c_type == "swstrip" || tesmove.c_type == "swltrip")
                            {
                                if (tesmove.c_type == "swstrip")
                                {
                                    this.animation.Play(tesmove.w_type);
                                    // Right-trip ramp: 0 up to 0.2 of the clip, then 10, 50 and
                                    // 100 units per second. At exactly 0.3 or 0.46 no range
                                    // matches, so Speed keeps last frame's value.
                                    if (!(this.animation[tesmove.w_type].normalizedTime > 0.2f))
                                    {
                                        tesmove.Speed = 0 * UnityEngine.Time.deltaTime;
                                    }
                                    else
                                    {
                                        if (this.animation[tesmove.w_type].normalizedTime > 0.2f && this.animation[tesmove.w_type].normalizedTime < 0.3f)
                                        {
                                            tesmove.Speed = 10f * UnityEngine.Time.deltaTime;
                                        }
                                        else
                                        {
                                            if (this.animation[tesmove.w_type].normalizedTime > 0.3f && this.animation[tesmove.w_type].normalizedTime < 0.46f)
                                            {
                                                tesmove.Speed = 50f * UnityEngine.Time.deltaTime;
                                            }
                                            else
                                            {
                                                if (this.animation[tesmove.w_type].normalizedTime > 0.46f)
                                                {
                                                    tesmove.Speed = 100f * UnityEngine.Time.deltaTime;
                                                }
                                            }
                                        }
                                    }
                                    this.stoper.position = this.stoper.position + this.stoper.forward * tesmove.Speed;
                                    tesmove.tblock = false;
                                }
                                else
                                {
                                    if (tesmove.c_type == "swltrip")
                                    {
                                        this.animation.Play(tesmove.w_type);
                                        // Left-trip ramp: 40 units per second up to 0.1 of the
                                        // clip and 100 past 0.12; in between, Speed keeps last
                                        // frame's value.
                                        if (!(this.animation[tesmove.w_type].normalizedTime > 0.1f))
                                        {
                                            tesmove.Speed = 40f * UnityEngine.Time.deltaTime;
                                        }
                                        else
                                        {
                                            if (this.animation[tesmove.w_type].normalizedTime > 0.12f)
                                            {
                                                tesmove.Speed = 100f * UnityEngine.Time.deltaTime;
                                            }
                                        }
                                        this.animation[tesmove.w_type].speed = 1.1f;
                                        this.stoper.position = this.stoper.position + this.stoper.forward * tesmove.Speed;
                                        tesmove.tblock = false;
                                    }
                                }
                            }
                            else
                            {
                                this.stoper.position = this.stoper.position + this.stoper.forward * tesmove.Speed;
                                this.animation.Play(tesmove.w_type);
                            }
                        }
                    }
                }
                else
                {
                    // The stoper has reached or passed the marker. A finished trip returns the
                    // profile to "start", so StopBox below fires only for "sdrag" or other
                    // non-start values.
                    if (tesmove.c_type == "swstrip" || tesmove.c_type == "swltrip")
                    {
                        tesmove.c_type = "start";
                        tesmove.itstart = true;
                        tesmove.itstop = false;
                    }
                    // The stoper is snapped onto the marker, so the overshoot of the last step
                    // is taken back on every heading.
                    UnityEngine.Vector3 stoperPosition = this.stoper.position;
                    stoperPosition.z = this.marker.position.z;
                    stoperPosition.x = this.marker.position.x;
                    this.stoper.position = stoperPosition;
                    this.move_count++;
                    // With the button still held, the stop clip, the itstart reset and the zeroing
                    // of Speed are skipped.
                    if (!UnityEngine.Input.GetMouseButton(0))
                    {
                        if (tesmove.c_type != "start")
                        {
                            this.StopBox();
                        }
                        tesmove.itstart = true;
                        if (tesmove.c_type != "swstrip" || tesmove.c_type != "swltrip")
                        {
                            this.animation.CrossFade(this.st_type);
                        }
                        tesmove.Speed = 0 * UnityEngine.Time.deltaTime;
                    }
                    // Once unblock is set, the movement block above is skipped on later frames.
                    startwalk.unblock = true;
                }
            }
            else
            {
                // Blocked after moving: itstop lets the stop clip be cross-faded a single time
                // rather than on every blocked frame.
                if (tesmove.itstop)
                {
                    this.animation.CrossFade(this.st_type);
                    tesmove.itstop = false;
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
