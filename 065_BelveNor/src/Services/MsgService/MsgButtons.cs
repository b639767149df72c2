/*
 * Describes up to three message-box buttons, each with a caption and a result, plus which result
 * counts as the default. Every constructor overload fills in the omitted results with placeholder
 * values and chains into the full constructor. The full constructor checks that the default
 * matches a button that is present before it stores any field. Static fields hold ready-made sets
 * with German captions. ToString reports the name of any preset that the value equals, and
 * otherwise lists the buttons.
 */
using System;

namespace BelveNor.Services.MsgService;

public struct MsgButtons
{
    /// <summary>
    /// A null caption for button 2 or 3 means that button is absent; both validation and ToString
    /// skip it.
    /// </summary>
    public string Button1Caption, Button2Caption, Button3Caption;
    public MsgResult Button1Result, Button2Result, Button3Result, DefaultResult;

    public static MsgButtons Ok = new MsgButtons("Ok", MsgResult.Ok);
    public static MsgButtons AcceptDecline = new MsgButtons("Akzeptieren", MsgResult.Accept, "Ablehnen", MsgResult.Decline);
    /// <summary>
    /// This is the only preset that makes the second button the default: Cancel goes to
    /// "Abbrechen", while "Ignorieren" is button 1. The other presets use the first-button-default
    /// constructor.
    /// </summary>
    public static MsgButtons IgnoreCancel = new MsgButtons(MsgResult.Cancel, "Ignorieren", MsgResult.Ignore, "Abbrechen", MsgResult.Cancel);
    public static MsgButtons OkCancel = new MsgButtons("Ok", MsgResult.Ok, "Abbrechen", MsgResult.Cancel);
    public static MsgButtons RetryIgnore = new MsgButtons("Wiederholen", MsgResult.Retry, "Ignorieren", MsgResult.Ignore);
    public static MsgButtons RetryCancel = new MsgButtons("Wiederholen", MsgResult.Retry, "Abbrechen", MsgResult.Cancel);
    public static MsgButtons RetryIgnoreCancel = new MsgButtons("Wiederholen", MsgResult.Retry, "Ignorieren", MsgResult.Ignore, "Abbrechen", MsgResult.Cancel);
    public static MsgButtons YesNo = new MsgButtons("Ja", MsgResult.Yes, "Nein", MsgResult.No);
    public static MsgButtons YesNoCancel = new MsgButtons("Ja", MsgResult.Yes, "Nein", MsgResult.No, "Abbrechen", MsgResult.Cancel);

    /// <summary>
    /// Passes Button1Result as the default, so the first button is the default. Example: Ok =
    /// ("Ok", MsgResult.Ok) gives DefaultResult Ok, with buttons 2 and 3 absent.
    /// </summary>
    public MsgButtons(string Button1Caption, MsgResult Button1Result = MsgResult.MsgButton1, string Button2Caption = null, MsgResult Button2Result = MsgResult.MsgButton2, string Button3Caption = null, MsgResult Button3Result = MsgResult.MsgButton3)
        : this(Button1Result, Button1Caption, Button1Result, Button2Caption, Button2Result, Button3Caption, Button3Result) {
    }
    /// <summary>
    /// With no results given, button 1 gets MsgButton1, and that is also the default.
    /// </summary>
    public MsgButtons(string Button1Caption, string Button2Caption, MsgResult Button2Result = MsgResult.MsgButton2, string Button3Caption = null, MsgResult Button3Result = MsgResult.MsgButton3)
        : this(MsgResult.MsgButton1, Button1Caption, MsgResult.MsgButton1, Button2Caption, Button2Result, Button3Caption, Button3Result) {
    }
    public MsgButtons(string Button1Caption, MsgResult Button1Result, string Button2Caption, string Button3Caption, MsgResult Button3Result = MsgResult.MsgButton3)
        : this(Button1Result, Button1Caption, Button1Result, Button2Caption, MsgResult.MsgButton2, Button3Caption, Button3Result) { }
    public MsgButtons(string Button1Caption, string Button2Caption, string Button3Caption, MsgResult Button3Result = MsgResult.MsgButton3)
        : this(MsgResult.MsgButton1, Button1Caption, MsgResult.MsgButton1, Button2Caption, MsgResult.MsgButton2, Button3Caption, Button3Result) { }
    /// <summary>
    /// An explicit default must still match a present button. For example, DefaultResult MsgButton2
    /// is only valid when Button2Caption is non-null.
    /// </summary>
    public MsgButtons(MsgResult DefaultResult, string Button1Caption, string Button2Caption, MsgResult Button2Result = MsgResult.MsgButton2, string Button3Caption = null, MsgResult Button3Result = MsgResult.MsgButton3)
        : this(DefaultResult, Button1Caption, MsgResult.MsgButton1, Button2Caption, Button2Result, Button3Caption, Button3Result) { }
    public MsgButtons(MsgResult DefaultResult, string Button1Caption, MsgResult Button1Result, string Button2Caption, string Button3Caption, MsgResult Button3Result = MsgResult.MsgButton3)
        : this(DefaultResult, Button1Caption, Button1Result, Button2Caption, MsgResult.MsgButton2, Button3Caption, Button3Result) { }
    public MsgButtons(MsgResult DefaultResult, string Button1Caption, string Button2Caption, string Button3Caption, MsgResult Button3Result = MsgResult.MsgButton3)
        : this(DefaultResult, Button1Caption, MsgResult.MsgButton1, Button2Caption, MsgResult.MsgButton2, Button3Caption, Button3Result) { }

    /// <summary>
    /// StandardChoice resolves to Button1Result. Any other default must equal Button1Result, or the
    /// result of button 2 or 3 when that button's caption is non-null; otherwise the constructor
    /// throws ArgumentException. Example: (MsgResult.Cancel, "Ok", MsgResult.Ok) throws, because
    /// button 2 has no caption and Cancel does not equal Ok.
    /// </summary>
    public MsgButtons(MsgResult DefaultResult, string Button1Caption, MsgResult Button1Result = MsgResult.MsgButton1, string Button2Caption = null, MsgResult Button2Result = MsgResult.MsgButton2, string Button3Caption = null, MsgResult Button3Result = MsgResult.MsgButton3)
    {
        if (DefaultResult == MsgResult.StandardChoice)
            DefaultResult = Button1Result;
        else if (!(DefaultResult == Button1Result
                   || Button2Caption != null && DefaultResult == Button2Result
                   || Button3Caption != null && DefaultResult == Button3Result))
            throw new ArgumentException("Das DefaultResult für den StandardButton entspricht keinem der festgelegten Buttons für die MessageBox.");

        this.DefaultResult = DefaultResult;
        this.Button1Result = Button1Result;
        this.Button2Result = Button2Result;
        this.Button3Result = Button3Result;
        this.Button1Caption = Button1Caption;
        this.Button2Caption = Button2Caption;
        this.Button3Caption = Button3Caption;
    }

    /// <summary>
    /// Equals is the struct's field-by-field value equality, so a hand-built value identical to a
    /// preset prints that preset's name. Fallback example: ("A", "B") gives "MsgButtons[Button1:
    /// A(MsgButton1) - Standard, Button2: B(MsgButton2)]". Every button whose result equals
    /// DefaultResult gets the " - Standard" marker.
    /// </summary>
    public override string ToString() 
        => Equals(AcceptDecline) ? "MsgButtons.AcceptDecline" 
            : Equals(IgnoreCancel) ? "MsgButtons.IgnoreCancel"
            : Equals(Ok) ? "MsgButtons.Ok"
            : Equals(OkCancel) ? "MsgButtons.OkCancel"
            : Equals(RetryCancel) ? "MsgButtons.RetryCancel"
            : Equals(RetryIgnore) ? "MsgButtons.RetryIgnore"
            : Equals(RetryIgnoreCancel) ? "MsgButtons.RetryIgnoreCancel"
            : Equals(YesNo) ? "MsgButtons.YesNo"
            : Equals(YesNoCancel) ? "MsgButtons.YesNoCancel"
            : $"MsgButtons[Button1: {Button1Caption}({Button1Result}){(DefaultResult == Button1Result ? " - Standard" : "")}{(Button2Caption != null ? $", Button2: {Button2Caption}({Button2Result}){(DefaultResult == Button2Result ? " - Standard" : "")}" : "")}{(Button3Caption != null ? $", Button3: {Button3Caption}({Button3Result}){(DefaultResult == Button3Result ? " - Standard" : "")}" : "")}]";
}
