/*
 * Base for map generators whose virtual hooks do nothing unless overridden;
 * MainController.Instance is read once at construction.
 */
using UnityEngine;

public class MapGen
{
    protected MainController mc;
    public float nextGenTime = 0.0f;
    public float elapseTime = 0.0f;

    public MapGen()
    {
        mc = MainController.Instance;
    }

    public virtual void Init(){}
    public virtual void Start(){}
    public virtual void Generate(){}
    public virtual bool IsDone(){
        // Without an override, a generator never reports completion.
        return false;
    }
}
