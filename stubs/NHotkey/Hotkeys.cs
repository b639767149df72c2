// Stand-in for NHotkey / NHotkey.Wpf: keeps the registered hotkeys by name; it installs no OS hook.
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace NHotkey
{
   public class HotkeyEventArgs : EventArgs
   {
      public HotkeyEventArgs(string name) { Name = name; }
      public string Name { get; }
      public bool Handled { get; set; }
   }
}

namespace NHotkey.Wpf
{
   public class HotkeyManager
   {
      private readonly Dictionary<string, (Key Key, ModifierKeys Modifiers, EventHandler<HotkeyEventArgs> Handler)> _hotkeys = new();

      public static HotkeyManager Current { get; } = new HotkeyManager();

      public void AddOrReplace(string name, Key key, ModifierKeys modifiers, EventHandler<HotkeyEventArgs> handler)
      {
         _hotkeys[name] = (key, modifiers, handler);
      }

      public void Remove(string name)
      {
         _hotkeys.Remove(name);
      }
   }
}
