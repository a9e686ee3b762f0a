// Replacement for the LeanTween tweening library, with what MainMenuController calls: an LTRect that
// LeanTween.move slides to a point over a time, eased by setEase. A hidden object's component
// advances the moves each frame.
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutQuad }

public class LTRect
{
    public float x, y, width, height;
    public LTRect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public class LTDescr
{
    internal LTRect rect;
    internal Vector2 from, to;
    internal float time, elapsed;
    LeanTweenType ease = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }

    // Moves the rect on by dt; false once the move is done.
    internal bool Advance(float dt)
    {
        elapsed += dt;
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
        if (ease == LeanTweenType.easeOutQuad) t = 1 - (1 - t) * (1 - t);
        rect.x = Mathf.Lerp(from.x, to.x, t);
        rect.y = Mathf.Lerp(from.y, to.y, t);
        return elapsed < time;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> moves = new List<LTDescr>();
    static GameObject runner;

    public static LTDescr move(LTRect rect, Vector2 to, float time)
    {
        if (runner == null)
        {
            moves.Clear();
            runner = new GameObject("LeanTween");
            runner.AddComponent<LeanTweenRunner>();
        }
        var d = new LTDescr { rect = rect, from = new Vector2(rect.x, rect.y), to = to, time = time };
        moves.Add(d);
        return d;
    }

    internal static void Update(float dt) => moves.RemoveAll(d => !d.Advance(dt));
}

class LeanTweenRunner : MonoBehaviour
{
    void Update() => LeanTween.Update(Time.deltaTime);
}
