using System;
using System.Reflection;

//! Ktl 상태 머신 도구: 상태 이름으로 "<STATE>_<ENTER|UPDATE|EXIT>" 메서드를 찾아 대리자로 묶는다.
public static class Ktl
{
    //! 아무 일도 하지 않는 기본 대리자
    public static void DoNothing()
    {
    }

    //! owner 의 매개변수 없는 "<state>_<suffix>" 인스턴스 메서드(public/protected/private, 부모 클래스 포함)를 TDelegate 로 묶는다. 없으면 fallback.
    public static TDelegate ConfigureDelegate<TDelegate, TOwner, TState>(string suffix, TOwner owner, TDelegate fallback, TState state) where TDelegate : Delegate
    {
        string name = state.ToString() + "_" + suffix;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type type = owner.GetType(); type != null; type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(name, flags, null, Type.EmptyTypes, null);
            if (method != null)
            {
                return (TDelegate)Delegate.CreateDelegate(typeof(TDelegate), owner, method);
            }
        }
        return fallback;
    }
}
