/*
 * Holds the busy state, progress and text of a long-running job for data binding: each setter
 * stores its value, then raises PropertyChanged with the property's name, even when the value is
 * unchanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Priletra.life;

public class ToDoList : INotifyPropertyChanged
{
    private bool _InProcess;
    /// <summary>
    /// Starts true, so a new instance shows an indeterminate spinner until a caller sets it false.
    /// </summary>
    private bool _IsIndeterminate = true;
    private double _ProgressValue;
    private string _Text;

    public void Reset()
    {
        // Reset leaves IsIndeterminate and Text untouched and raises two change events.
        InProcess     = false;
        ProgressValue = 0;
    }

    #region INotifyPropertyChanged Member

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Properties

    //Spinner
    public bool InProcess
    {
        get => _InProcess;
        set
        {
            _InProcess = value;
            // With no subscribers the event is null and nothing is raised.
            PropertyChanged?.Invoke(this, new(nameof(InProcess)));
        }
    }

    public bool IsIndeterminate
    {
        get => _IsIndeterminate;
        set
        {
            _IsIndeterminate = value;
            PropertyChanged?.Invoke(this, new(nameof(IsIndeterminate)));
        }
    }

    public double ProgressValue
    {
        get => _ProgressValue;
        set
        {
            _ProgressValue = value;
            PropertyChanged?.Invoke(this, new(nameof(ProgressValue)));
        }
    }

    public string Text
    {
        get => _Text;
        set
        {
            _Text = value;
            PropertyChanged?.Invoke(this, new(nameof(Text)));
        }
    }

    #endregion
}
