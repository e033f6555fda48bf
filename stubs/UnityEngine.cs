// Stand-in for the Unity engine, which can't be had here: only the members this project uses.
namespace UnityEngine;

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

public class Object
{
    bool destroyed;

    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
    }

    // As in the engine, a destroyed object compares equal to null and to other destroyed ones.
    public static bool operator ==(Object x, Object y)
    {
        bool xGone = (object)x == null || x.destroyed;
        bool yGone = (object)y == null || y.destroyed;
        return xGone || yGone ? xGone && yGone : (object)x == y;
    }

    public static bool operator !=(Object x, Object y)
    {
        return !(x == y);
    }

    public override bool Equals(object other)
    {
        return (other == null || other is Object) && this == (Object)other;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}

public class MonoBehaviour : Object
{
}
