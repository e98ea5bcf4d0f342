/*
 * Base class whose Execute and ExecuteNext hooks are empty virtuals for subclasses.
 */
using UnityEngine;

public class GuideBase
{
    protected virtual void Execute() { }
    protected virtual void ExecuteNext() { }


}
