/*
 * Keeps context modes: registered instances per ContextManager, and active mode types in one
 * static list shared by every instance. Both lists skip duplicates. A type can be activated
 * without being registered. Every new manager registers a fresh ShellContextMode and activates its
 * type.
 */
using System;
using System.Collections.Generic;

namespace Raldero.Infrastructure.ContextManager;

public class ContextManager
{
    private static List<Type> ActiveContextModes = new List<Type>();
    private readonly List<IContextMode> RegisteredContextModes = new List<IContextMode>();

    public ContextManager()
    {
        RegisterContextMode(new ShellContextMode());
        ActivateContextMode<ShellContextMode>();
    }

    public void RegisterContextMode(IContextMode NewContextMode)
    {
        // Contains uses the instance's equality, so two separate objects of the same mode type are
        // both kept.
        if (!RegisteredContextModes.Contains(NewContextMode))
            RegisteredContextModes.Add(NewContextMode);
    }

    public static void ActivateContextMode<T>() where T : IContextMode
    {
        if (!ActiveContextModes.Contains(typeof(T)))
            ActiveContextModes.Add(typeof(T));
    }
}
