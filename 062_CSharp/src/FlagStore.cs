/// <summary>
/// Holds two independent nullable flags behind pass-through properties, so each can be true, false
/// or null (unset).
/// </summary>
internal class FlagStore {
    private bool? primaryFlag;
    private bool? secondaryFlag;
    internal bool? PrimaryFlag {
        get {
            return primaryFlag;
        }
        set {
            primaryFlag = value;
        }
    }
    internal bool? SecondaryFlag {
        get {
            return secondaryFlag;
        }
        set {
            secondaryFlag = value;
        }
    }
    /// <summary>
    /// The constructor sets nothing, so both flags start as null.
    /// </summary>
    public FlagStore() {
    }
}
