/*
 * Keeps its GameObject across scene loads and exposes the most recently awakened instance as Inst.
 */
using UnityEngine;

public abstract class Singleton_st<T> : MonoBehaviour where T : Singleton_st<T>
{
    public static T Inst { get; private set; }
    protected virtual void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        Inst = this as T;
    }
}
