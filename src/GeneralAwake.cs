/*
 * Builds a shuffled list of ten stage numbers for a difficulty and adds it to ToSave as
 * comma-separated text. Awake always picks Difficult, which gives stages 31 to 40 and a hardness
 * of Hard.
 */
using System;

[Serializable()]
public class GeneralAwake : UnityEngine.MonoBehaviour {
    
    public int[] stages;
    
    public string ToSave;
    
    public string mButton;
    
    public string hardness;
    
    public GeneralAwake() {
        stages = new int[10];
    }
    
    public virtual void Awake() {
        mButton = "Difficult";
        AfterCall();
    }
    
    public virtual void AfterCall() {
        if (mButton == "Begginner") {
            GenList(1);
            UnityEngine.MonoBehaviour.print(ToSave);
            hardness = "Easyest";
        }
        else  {
            if (mButton == "Easy") {
                GenList(11);
                UnityEngine.MonoBehaviour.print(ToSave);
                hardness = "Easy";
            }
            else  {
                if (mButton == "Normal") {
                    GenList(21);
                    UnityEngine.MonoBehaviour.print(ToSave);
                    hardness = "Normal";
                }
                else  {
                    if (mButton == "Difficult") {
                        GenList(31);
                        UnityEngine.MonoBehaviour.print(ToSave);
                        hardness = "Hard";
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Fills stages with consecutive numbers starting at cnt (cnt 31 gives 31 to 40) and swaps each
    /// slot with a random one. It then puts each value and a comma in front of ToSave, so the text
    /// lists the array in reverse order, with any earlier content kept after it.
    /// </summary>
    public virtual void GenList(int cnt) {
        var i = 0;
        while (i < stages.Length) {
            stages[i] = cnt;
            ++cnt;
            ++i;
        }
        i = 0;
        while (i < stages.Length) {
            // The integer Range leaves out its upper bound, so swap falls between 1 and 9.
            var swap = UnityEngine.Random.Range(1, 10);
            var s = stages[i];
            stages[i] = stages[swap];
            stages[swap] = s;
            ++i;
        }
        i = 0;
        while (i < stages.Length) {
            ToSave = stages[i] + "," + ToSave;
            ++i;
        }
    }
}
