/*
 * A WPF text box that keeps its text inside an optional mask by passing each new Text through a
 * coerce callback built on MaskedTextProvider, and mirrors the unmasked content into a two-way
 * Value property. Typing, Delete and Backspace are handled in preview overrides that rebuild a
 * provider from the current Text, edit it at the caret and write the display string back. Writing
 * Text re-enters the coerce callback, which can write Value, whose change callback writes Text
 * again. Paste and Cut are disabled, so keystrokes are the only way to edit. Mask, Value and
 * InsertMode each cache their value in a field so they can be read off the UI thread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace seltania.controlsWPF
{
    public class TimeSpanTextBox : TextBox
    {
        /// <summary>
        /// Overriding Text metadata for this type sends every Text assignment, including those from
        /// refreshtext and ValueChanged, through coercetext.
        /// </summary>
        static TimeSpanTextBox()
        {
            //文本按掩码强制转换
            FrameworkPropertyMetadata textmetadata = new FrameworkPropertyMetadata() { CoerceValueCallback = new CoerceValueCallback(coercetext) };
            TextProperty.OverrideMetadata(typeof(TimeSpanTextBox), textmetadata);
        }

        /// <summary>
        /// Paste and Cut can never execute, so clipboard text cannot skip the per-character mask
        /// handling in OnPreviewTextInput.
        /// </summary>
        public TimeSpanTextBox()
        {
            //屏蔽粘贴和剪切功能
            CommandBinding paste = new CommandBinding(ApplicationCommands.Paste, null, suppresscommand);
            CommandBindings.Add(paste);
            CommandBinding cut = new CommandBinding(ApplicationCommands.Cut, null, suppresscommand);
            CommandBindings.Add(cut);

        }

        private void suppresscommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            e.Handled = true;

        }



        /// <summary>
        /// Override always replaces the character at the caret, Insert shifts later characters
        /// right, and KeyboardToggle follows the state of the Insert key.
        /// </summary>
        public enum InsertModes
        {
            Insert,
            Override,
            KeyboardToggle

        }

        /// <summary>
        /// Holds the raw masked content (spaces removed) or, with no mask, the plain text; binds
        /// two-way by default and pushes changes back into Text.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(TimeSpanTextBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(ValueChanged)));

        private string _Value;
        public string Value
        {
            get
            {
                // Off the UI thread the getter returns the last cached _Value, because GetValue
                // may only be called on the dispatcher thread.
                if (Dispatcher.CheckAccess())
                {
                    //检测文本是否改变
                    string nv =(string)GetValue(ValueProperty);
                    // _Value takes the property value when the cache or the property differs from
                    // what was last read; _OldValue then records that reading.
                    if ((_OldValue ?? "") != (_Value ?? "") || (_OldValue ?? "") != (nv ?? ""))
                    {
                        _Value = nv;
                    }
                    _OldValue = nv;
                    
                }
                return _Value;
            }
            // The field is updated at once, but off the UI thread the dependency property only
            // changes later, when the queued BeginInvoke runs.
            set
            {
                _Value = value;
                if (Dispatcher.CheckAccess())
                {
                    SetValue(ValueProperty, value);

                }
                else
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SetValue(ValueProperty, value);
                    }));
                }


            }
        }

        private string _OldValue;


        /// <summary>
        /// Assigning Text here runs coercetext, so a bound Value is reshaped by the mask before it
        /// is displayed.
        /// </summary>
        private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimeSpanTextBox control = (TimeSpanTextBox)d;
            control.Text = e.NewValue?.ToString();
        }

        /// <summary>
        /// Returns the text the box will show and, along the way, writes the matching Value, so
        /// Text and Value are kept in step here.
        /// </summary>
        private static object coercetext(DependencyObject d, object value)
        {
            TimeSpanTextBox thiscontrol = (TimeSpanTextBox)d;
            string text;
            // Without a mask the text passes through unchanged (null becomes empty) and becomes
            // Value; if reading Value back gives something else, that reading is shown instead.
            if (string.IsNullOrWhiteSpace(thiscontrol.Mask))
            {
                text = value == null ? string.Empty : value.ToString();
                thiscontrol.Value = text;
                if ((thiscontrol.Value ?? "") != (text ?? ""))
                {
                    text = thiscontrol.Value;
                }
            }
            else if (value != null)
            {
                // A new provider is built on every call from the current Mask, and the display
                // string includes prompt characters for unfilled positions.
                MaskedTextProvider maskprovider = new MaskedTextProvider(thiscontrol.Mask);
                maskprovider.Set(value.ToString());
                text = maskprovider.ToDisplayString();
                // Spaces are stripped from ToString, which yields the raw form stored in Value.
                string rawvalue = maskprovider.ToString().Replace(" ", "");
                if ((thiscontrol.Value ?? "") != (rawvalue ?? ""))
                {
                    thiscontrol.Value = rawvalue;
                    // After Value is written, the mask is re-applied from it only if it holds
                    // something other than '.', ':' and '_' and its length still equals rawvalue's
                    // length.
                    if (thiscontrol.Value != null && thiscontrol.Value.Replace(".", "").Replace(":", "").Replace("_", "").Length > 0 && thiscontrol.Value.Length == rawvalue.Length)
                    {
                        maskprovider.Set(thiscontrol.Value);
                        text = maskprovider.ToDisplayString();
                    }
                }
            }
            else
            {
                // With a mask set, a null value clears both the text and Value.
                text = null;
                thiscontrol.Value = null;
            }
            return text;
        }


        //掩码
        public static DependencyProperty maskproperty = DependencyProperty.Register("Mask", typeof(string), typeof(TimeSpanTextBox), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(maskchanged)));

        private string _Mask;
        public string Mask
        {
            get
            {
                if (Dispatcher.CheckAccess())
                {
                    _Mask = (string)GetValue(maskproperty);
                }
                return _Mask;
            }
            set
            {
                _Mask = value;
                if (Dispatcher.CheckAccess())
                {
                    SetValue(maskproperty, value);
                }
                else
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        _Mask = value;
                        SetValue(maskproperty, value);
                    }));
                }
                
            }
        }

        /// <summary>
        /// 获取掩码的助理类
        /// </summary>
        /// <returns></returns>
        private MaskedTextProvider getmaskprovider()
        {
            // Each caller gets a fresh provider filled from the current Text, so edits on it reach
            // the box only through refreshtext.
            MaskedTextProvider maskprovider = new MaskedTextProvider(this.Mask);
            maskprovider.Set(this.Text == null ? string.Empty : this.Text);
            return maskprovider;
        }

        /// <summary>
        /// 刷新文本和选中位置
        /// </summary>
        /// <param name="maskprovider"></param>
        /// <param name="pos"></param>
        private void refreshtext(MaskedTextProvider maskprovider, int pos)
        {
            // Setting Text goes through coercetext before the caret is moved to pos.
            this.Text = maskprovider.ToDisplayString();
            this.SelectionStart = pos;
        }

        /// <summary>
        /// 掩码是否完成
        /// </summary>
        public bool maskcompleted
        {
            get
            {
                MaskedTextProvider maskprovider = this.getmaskprovider();
                return maskprovider.MaskCompleted;
            }

        }

        /// <summary>
        /// Text is coerced again so it is reformatted against the new mask; with a non-blank mask
        /// the display is then rebuilt and the caret moved to 0.
        /// </summary>
        private static void maskchanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimeSpanTextBox thiscontrol = (TimeSpanTextBox)d;
            //必须实施强制转换，不然会出现无法掩码
            d.CoerceValue(TextProperty);
            if (!string.IsNullOrWhiteSpace(e.NewValue?.ToString()))
            {
                //刷新文本
                MaskedTextProvider maskprovider = thiscontrol.getmaskprovider();
                thiscontrol.refreshtext(maskprovider, 0);
            }
            
        }

        /// <summary>
        /// 设置输入位置为可编辑位置
        /// </summary>
        /// <param name="startpos"></param>
        /// <returns></returns>
        private int skiptoeditablecharacter(int startpos)
        {
            MaskedTextProvider maskprovider = getmaskprovider();
            // Searches forward from startpos; when no editable position lies at or after it,
            // startpos is returned unchanged.
            int foundpos = maskprovider.FindEditPositionFrom(startpos, true);
            //如果未找到，则原路返回
            if (foundpos == -1) return startpos;
            return foundpos;
        }

        //插入模式
        public static DependencyProperty InsertModeproperty = DependencyProperty.Register("InsertMode", typeof(InsertModes), typeof(TimeSpanTextBox), new FrameworkPropertyMetadata(InsertModes.KeyboardToggle));

        private InsertModes _InsertMode = InsertModes.KeyboardToggle;
        public InsertModes InsertMode
        {
            get
            {
                if (Dispatcher.CheckAccess())
                {
                    _InsertMode = (InsertModes)GetValue(InsertModeproperty);
                }
                return _InsertMode;
            }
            set
            {
                _InsertMode = value;
                if (Dispatcher.CheckAccess())
                {
                    SetValue(InsertModeproperty, value);
                }
                else
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        _InsertMode = value;
                        SetValue(InsertModeproperty, value);
                    }));
                }
                
            }
        }

        /// <summary>
        /// With a blank mask or blank Text, the event is neither handled here nor passed to the
        /// base method.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            //输入前必须有掩码取值，并且文本不能为空,否则无法输入
            if (!string.IsNullOrWhiteSpace(this.Mask) && !string.IsNullOrWhiteSpace(this.Text))
            {
                MaskedTextProvider maskprovider = getmaskprovider();
                //默认光标应当为输入完数值将其后移
                int selpos = this.SelectionStart;
                //如果文本位置未达最大位置，则执行插入,否则不执行
                if (selpos < this.Text.Length)
                {
                    //将起点位置向后跳一个可编辑字符
                    selpos = skiptoeditablecharacter(selpos);
                    //输入变化
                    if ((this.InsertMode == InsertModes.Override) ||
                        ((this.InsertMode == InsertModes.KeyboardToggle) && Keyboard.IsKeyToggled(Key.Insert)) ||
                    (this.Text.Length == this.Mask.Length && Text.IndexOf('_', selpos) < 0) //满了时无法进入insert
                        )
                    {
                        // Example with mask "00:00" and Text "12:34": length 5 equals the mask
                        // length and no '_' follows the caret, so typing replaces instead of
                        // inserting.
                        if (maskprovider.Replace(e.Text, selpos))
                        {
                            selpos++;
                        }
                    }
                    else
                    {
                        // Example with mask "00:00", Text "12:3_", caret at 2, Insert not toggled
                        // and InsertMode KeyboardToggle: the caret skips to 3 and inserting "5"
                        // gives "12:53" with the caret at 4.
                        if (maskprovider.InsertAt(e.Text, selpos))
                        {
                            selpos++;
                        }
                    }
                    //向前跳一个可编辑字符
                    selpos = skiptoeditablecharacter(selpos);
                }
                //刷新文本
                this.refreshtext(maskprovider, selpos);
                //取消原有的事件前台操作
                e.Handled = true;
                //触发基类事件动作，掩码后面的事件才真正被调用
                base.OnPreviewTextInput(e);
            }
        }

        /// <summary>
        /// Only Delete and Backspace are taken over when a mask is set; other keys go on to normal
        /// handling.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            //有掩码才能使用删除退格键
            if (!string.IsNullOrWhiteSpace(this.Mask))
            {
                base.OnKeyDown(e);
                MaskedTextProvider maskprovider = getmaskprovider();
                //确认光标位置
                int selpos = this.SelectionStart;
                //删除
                if (e.Key == Key.Delete && selpos < Text.Length)
                {
                    // RemoveAt removes the character at the caret and shifts later ones left; the
                    // caret stays where it was.
                    if (maskprovider.RemoveAt(selpos))
                    {
                        this.refreshtext(maskprovider,
                           selpos);
                    }
                    //阻断原有删除键功能
                    e.Handled = true;
                }
                else if (e.Key == Key.Back)
                {
                    // Backspace removes the position just before the caret, and the caret moves
                    // onto that position.
                    if (selpos > 0)
                    {
                        //向后移一位
                        selpos--;
                        //判断当前位置是否可以删除
                        if (maskprovider.RemoveAt(selpos))
                        {
                            this.refreshtext(maskprovider,
                               selpos);


                        }
                    }
                    
                    // Backspace is marked handled even at position 0 or when nothing was removed,
                    // so the default TextBox backspace never runs while a mask is set.
                    e.Handled = true;
                }

            }

        }
    }
}
