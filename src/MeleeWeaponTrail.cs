// The game's component for the trail drawn behind a melee weapon: the members its wrap uses.
public class MeleeWeaponTrail : UnityEngine.MonoBehaviour
{
    public UnityEngine.Color startColor;
    public UnityEngine.Color endColor;

    // Whether the trail emits new points, and whether it is used at all.
    bool _emit;
    bool _use;

    public bool Emit
    {
        set { _emit = value; }
    }

    public bool Use
    {
        set { _use = value; }
    }

    public void setTrailColor(UnityEngine.Color start, UnityEngine.Color end)
    {
        startColor = start;
        endColor = end;
    }
}
