using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using System.Text.RegularExpressions;
using System.Windows;
using Raldero.Infrastructure.Extensions;
using System.Threading.Tasks;
using System.Globalization;

namespace Priletra.common
{
    public static class MainClass
    {
        /// <summary>
        /// Captured once at type initialization; it is null when no Application exists, and then
        /// AwaitTask always blocks with Wait and DispatcherIsDisabled returns false.
        /// </summary>
        private static Dispatcher MainDispatcher = Application.Current?.Dispatcher;
        private static Regex DoubleRegEx = new Regex("[0-9\\,\\.]*", RegexOptions.Compiled | RegexOptions.ExplicitCapture);
        /// <summary>
        /// A single separator always counts as the decimal mark: "1.234" and "1,234" both give
        /// 1.234. Thousands groups are recognised only when followed by the other mark, as in
        /// "1.234,5", or when there are at least two groups, as in "1.234.567". Text matching none
        /// of the shapes, such as "1,2,3", leaves both groups empty and parses to 0.
        /// </summary>
        private static Regex DeCultureRegEx = new Regex(@"^(((?<int>[0-9]*(\,[0-9]{3})*)\.(?<dez>[0-9]*))|((?<int>[0-9]*(\.[0-9]{3})*)\,(?<dez>[0-9]*))|(?<int>[0-9]*(\,[0-9]{3}){2,})|(?<int>[0-9]*(\.[0-9]{3}){2,})|(?<int>[0-9]*))$", RegexOptions.Compiled | RegexOptions.ExplicitCapture);

        /// <summary>
        /// Uses the calling thread's dispatcher at ApplicationIdle, so the focus is set only after
        /// pending layout and input work has run; a null target is ignored.
        /// </summary>
        public static void MoveFocus(UIElement TargetElement)
        {
            if (TargetElement != null)
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => MoveFocusCore(TargetElement)), DispatcherPriority.ApplicationIdle);
        }

        private static void MoveFocusCore(UIElement TargetElement)
        {
            var f = System.Windows.Input.Keyboard.FocusedElement;
            // Calls Focus only when keyboard focus is not already on the target.
            if (f == null || f != TargetElement)
            {
                TargetElement.Focus();
            }
        }

        public static bool DispatcherIsDisabled()
        {
            if (MainDispatcher == null)
                return false;

            var t = MainDispatcher.GetType();
            // Reads a private Dispatcher field through reflection; a count above 0 means
            // processing is disabled, and Dispatcher.PushFrame throws in that state.
            var f = t.GetField("_disableProcessingCount", BindingFlags.NonPublic | BindingFlags.Instance);
            return (int)f.GetValue(MainDispatcher) > 0;
        }

        /// <summary>
        /// On the dispatcher thread, a nested frame keeps the message loop running while the task
        /// finishes, so work the task posts back to the UI thread can still run. On other threads,
        /// or when processing is disabled, the call blocks with Wait. Any failure is rethrown
        /// wrapped in an Exception. The inner exception is the task's own exception on the frame
        /// path, but an AggregateException on the Wait path.
        /// </summary>
        public static T AwaitTask<T>(Task<T> task)
        {
            T ret = default(T);
            Exception lastException = null;
            if (MainDispatcher?.CheckAccess() == true && !DispatcherIsDisabled())
            {
                // The pool thread's finally clears Continue, which ends PushFrame even when the
                // task fails; ret and lastException are written there and read only after
                // PushFrame returns.
                var dFrame = new DispatcherFrame();
                Task.Run(async () =>
                {
                    try
                    {
                        ret = await task;
                    }
                    catch (Exception e2)
                    {
                        lastException = e2;
                    }
                    finally { dFrame.Continue = false; }
                });
                Dispatcher.PushFrame(dFrame);
            }
            else
            {
                try
                {
                    task.Wait();
                    ret = task.Result;
                }
                catch (Exception e2)
                {
                    lastException = e2;
                }
            }
            if (lastException != null)
                throw new Exception("Fehler beim Wartevorgang", lastException);
            return ret;
        }

        /// <summary>
        /// The function's exception is caught inside the pool task, so the task completes with
        /// default(T). The caller then gets one wrapping Exception whose inner exception is the
        /// original, with no AggregateException in between.
        /// </summary>
        public static T AwaitFunc<T>(Func<T> funct)
        {
            Exception lastException = null;
            var ret = AwaitTask(Task.Run(() =>
            {
                try
                {
                    return funct();
                }
                catch (Exception e2)
                {
                    lastException = e2;
                }
                return default(T);
            }));
            if (lastException != null)
                throw new Exception("Fehler beim Wartevorgang", lastException);
            return ret;
        }

        /// <summary>
        /// Reads the result of a Task&lt;T&gt; as an object when T is known only at run time; a
        /// plain Task returns null.
        /// </summary>
        private abstract class DoTaskClass
        {
            protected abstract object _DoTask(Task task);

            public static object DoTask(Task Task)
            {
                var t = Task.GetType();
                // Walks up base types because the runtime type of a task may be a class derived
                // from Task<T> rather than Task<T> itself.
                while (t != null && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Task<>)))
                    t = t.BaseType;
                if (t != null)
                {
                    var gen = t.GetGenericArguments();
                    // Closes DoTaskClassGen over the found T, so _DoTask can cast to Task<T> and
                    // read Result.
                    var DoTaskClassGenT = typeof(DoTaskClassGen<>).MakeGenericType(gen);
                    DoTaskClass dt = (DoTaskClass)Activator.CreateInstance(DoTaskClassGenT);
                    return dt._DoTask(Task);
                }
                return null;
            }

            private class DoTaskClassGen<T> : DoTaskClass
            {
                protected override object _DoTask(Task task)
                {
                    // Result blocks until the task ends and throws AggregateException if it
                    // faulted.
                    return ((Task<T>)task).Result;
                }
            }
        }

        /// <summary>
        /// AsyncDo runs on the thread pool, and DispatcherDo then runs on the application
        /// dispatcher with AsyncDo's return value. If AsyncDo throws, or a returned Task faults,
        /// DispatcherDo receives the exception as its argument instead, so it must test for
        /// Exception.
        /// </summary>
        public static void BeginAsyncThenDispatcher(Func<Object, Object> AsyncDo, Action<Object> DispatcherDo, Object Parameter)
        {
            Task.Run(() =>
            {
                try
                {
                    Object result;
                    try
                    {
                        result = AsyncDo(Parameter);
                        // A returned Task is waited for here on the pool thread, so DispatcherDo
                        // sees its result rather than the Task; a plain Task becomes null.
                        if (result is Task)
                            result = DoTaskClass.DoTask((Task)result);
                    }
                    catch (Exception e)
                    {
                        result = e;
                    }

                    Application.Current.Dispatcher.BeginInvoke(DispatcherDo, DispatcherPriority.Normal, result);
                }
                catch (TaskCanceledException) { }
            });
        }

        /// <summary>
        /// Loops until DispatcherRepeat returns true: after each run of AsyncDo, the callback on
        /// the dispatcher decides, and false starts another full round with the same Parameter.
        /// Unlike the other overload, a returned Task is handed over as is; exceptions are still
        /// passed in as the result.
        /// </summary>
        public static void BeginAsyncThenDispatcher(Func<Object, Object> AsyncDo, Func<Object, bool> DispatcherRepeat, Object Parameter)
        {
            Task.Run(() =>
            {
                try
                {
                    Object Result;
                    try
                    {
                        Result = AsyncDo(Parameter);
                    }
                    catch (Exception e)
                    {
                        Result = e;
                    }

                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (!DispatcherRepeat(Result))
                            BeginAsyncThenDispatcher(AsyncDo, DispatcherRepeat, Parameter);
                    }), DispatcherPriority.Normal);
                }
                catch (TaskCanceledException) { }
            });
        }

        public static Int32 NotNothing(Int32? Value, Int32 DefaultValue)
        {
            return Value.HasValue ? Value.Value : DefaultValue;
        }

        public static Double NotNothing(Double? Value, Double DefaultValue)
        {
            return Value.HasValue ? Value.Value : DefaultValue;
        }

        public static decimal NotNothing(decimal? Value, decimal DefaultValue)
        {
            return Value.HasValue ? Value.Value : DefaultValue;
        }

        public static string NotNothing(string Value, string DefaultValue)
        {
            return Value != null ? Value : DefaultValue;
        }

        /// <summary>
        /// Joins the messages of the exception and each inner exception, outermost first, one per
        /// line; an AwaitTask failure gives "Fehler beim Wartevorgang" followed by the cause's
        /// message.
        /// </summary>
        public static string GetExceptionText(Exception Exception)
        {
            string res = Exception.Message;
            if (Exception.InnerException != null)
                res += Environment.NewLine + GetExceptionText(Exception.InnerException);
            return res;
        }

        /// <summary>
        /// Follows InnerException to the end of the chain; null input returns null.
        /// </summary>
        public static Exception GetLastInnerException(Exception Exception)
        {
            if (Exception == null)
                return Exception;
            else if (Exception.InnerException == null)
                return Exception;
            else
                return GetLastInnerException(Exception.InnerException);
        }

        /// <summary>
        /// Picks Args[Number], or the last entry for larger numbers, and puts the number in for
        /// "{}": 3.SelectCase("keine", "ein Element", "{} Elemente") gives "3 Elemente".
        /// </summary>
        public static string SelectCase(this Int32 Number, params string[] Args)
        {
            // Number must be non-negative and Args non-empty, otherwise the index is out of range.
            return Args[Math.Min(Number, Args.Length - 1)].Replace("{}", Number.ToString());
        }

        /// <summary>
        /// Lazy depth-first pre-order search: each child is yielded before its own descendants, and
        /// before its later siblings.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject ParentObject) where T : DependencyObject
        {
            if (ParentObject == null)
                yield break;
            int count = VisualTreeHelper.GetChildrenCount(ParentObject);
            if (count == 0)
            {
                // A Popup reports no visual children because its content lives in a separate tree,
                // so the search continues through Popup.Child.
                if (ParentObject is Popup)
                {
                    foreach (var item in FindVisualChildren<T>(((Popup)(object)ParentObject).Child))
                        yield return item;
                }
                yield break;
            }

            for (int i = 0; i <= count - 1; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(ParentObject, i);
                if (child != null && child is T)
                    yield return (T)child;
                foreach (var item in FindVisualChildren<T>(child))
                    yield return item;
            }
        }

        /// <summary>
        /// Same order as FindVisualChildren, so a match deep inside the first child wins over a
        /// direct later child.
        /// </summary>
        public static T FindFirstVisualChild<T>(DependencyObject ParentObject) where T : DependencyObject
        {
            if (ParentObject == null)
                return null;
            int count = VisualTreeHelper.GetChildrenCount(ParentObject);
            if (count == 0)
            {
                if (ParentObject is Popup)
                    return FindFirstVisualChild<T>(((Popup)(object)ParentObject).Child);
            }
            else
                for (int i = 0; i <= count - 1; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(ParentObject, i);
                if (child != null && child is T)
                    return (T)child;
                var res = FindFirstVisualChild<T>(child);
                if (res != null)
                    return res;
            }
            return null;
        }

        public static double ToDouble(this string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return 0;
            var NumberMatch = DoubleRegEx.Match(value);
            var Match = DeCultureRegEx.Match(NumberMatch.Value);
            // Separators inside the integer part become commas, the invariant thousands separator,
            // so "1.234,5" gives "1,234" and decimal part "5".
            string NumberString = Match.Groups["int"].Value.Replace('.', ',');
            // The appended "0" keeps the decimal part non-empty without changing the value: "12,"
            // becomes "12.0", and "5" becomes "50".
            string DecString = Match.Groups["dez"].Value + "0";
            // double.Parse accepts invariant thousands separators by default, so "1,234.50" parses
            // to 1234.5.
            return double.Parse(NumberString + "." + DecString, CultureInfo.InvariantCulture);
        }
        public static decimal ToDecimal(this string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return 0;
            var NumberMatch = DoubleRegEx.Match(value);
            var Match = DeCultureRegEx.Match(NumberMatch.Value);
            string NumberString = Match.Groups["int"].Value.Replace('.', ',');
            string DecString = Match.Groups["dez"].Value + "0";
            // decimal.Parse throws OverflowException when the digits exceed the decimal range.
            return decimal.Parse(NumberString + "." + DecString, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the Count-th ancestor of type T; Count of 0 or less acts like 1, and null means
        /// the root was reached first.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject ChildObject, int Count = 1) where T : DependencyObject
        {
            if (ChildObject != null)
            {
                DependencyObject parentObject = null;
                // Tries the visual parent first, then the logical parent, then Parent, then
                // TemplatedParent, so the climb can leave a template or a content element.
                if (ChildObject is Visual || ChildObject is System.Windows.Media.Media3D.Visual3D)
                    parentObject = VisualTreeHelper.GetParent(ChildObject);
                if (parentObject == null)
                {
                    if (ChildObject is FrameworkElement || ChildObject is FrameworkContentElement)
                        parentObject = LogicalTreeHelper.GetParent(ChildObject);
                }
                if (parentObject == null)
                {
                    if (ChildObject is FrameworkElement)
                    {
                        parentObject = ((FrameworkElement)ChildObject).Parent;
                        if (parentObject == null)
                            parentObject = ((FrameworkElement)ChildObject).TemplatedParent;
                    }
                    else if (ChildObject is FrameworkContentElement)
                    {
                        parentObject = ((FrameworkContentElement)ChildObject).Parent;
                        if (parentObject == null)
                            parentObject = ((FrameworkContentElement)ChildObject).TemplatedParent;
                    }
                }
                if (parentObject != null)
                {
                    // Each T ancestor passed lowers Count: with Count 2 the first T is skipped
                    // with Count 1, and the next T is returned.
                    if (Count <= 1 && parentObject is T)
                        return (T)parentObject;
                    else
                        return FindVisualParent<T>(parentObject, (parentObject is T) ? Count - 1 : Count);
                }
            }
            return null;
        }
    }
}
