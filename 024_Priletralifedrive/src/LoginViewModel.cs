/*
 * View model for a login dialog that checks the entered user name and password through
 * Mandant.Login against the db interface. The constructor builds LoginCommand with two input
 * conditions and a delegate that runs the login. On success the delegate stores the returned user
 * and sets the owning window's DialogResult to true. On an exception it logs the error and shows
 * it in ErrorText. Every property setter raises PropertyChanged through Changed, so bound controls
 * refresh.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using Microsoft.VisualBasic.CompilerServices;
using seltania.controlsWPF;

namespace Priletra.life.drive
{
    public class LoginViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// LoginWindow, Mandant and db must be assigned before the command runs, because the
        /// delegate dereferences Mandant and db on every run and LoginWindow whenever a user comes
        /// back.
        /// </summary>
        public LoginWindow LoginWindow;
        public MandantViewModel Mandant;
        public QLDbInterface db;
        public QLDbInterface.DbUser user;
        private seltania.controlsWPF.ConditionCommand _LoginCommand;
        private string _ErrorText;
        private string _ReasonText;
        private string _Bestand;
        private string _ProzessName;
        private string _Benutzername;
        private string _Passwort;
        public LoginViewModel()
        {
            // Shows the wait cursor for the whole attempt and clears any earlier error, so a new
            // attempt starts with an empty message.
            LoginCommand = new ConditionCommand(delegate (object Parameter)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                ErrorText = null;
                try
                {
                    // A null user leaves the dialog open with ErrorText still null, so a rejected
                    // login shows no message here.
                    user = Mandant.Login(db, Benutzername, Passwort);
                    if(user != null)
                    {
                        // Setting DialogResult on a window opened with ShowDialog closes it and
                        // makes ShowDialog return true.
                        LoginWindow.DialogResult = true;
                    }
                }
                catch(Exception ex3)
                {
                    // Every exception from the login is caught and shown to the user with the
                    // prefix "Netzwerk Fehler - ", and its full text goes to the Mandant's log.
                    ProjectData.SetProjectError(ex3);
                    Exception ex2 = ex3;
                    Mandant.Log.AddLogEntry(ex2.ToString());
                    ErrorText = "Netzwerk Fehler - " + ex2.Message;
                    ProjectData.ClearProjectError();
                }
                // Reached after success, rejection or a caught exception, so the wait cursor is
                // always cleared.
                Mouse.OverrideCursor = null;
                return;
            }).AddCondition(new BooleanCondition<LoginViewModel>(this, (vm, parameter) => !string.IsNullOrWhiteSpace(vm.Benutzername))).AddCondition(new BooleanCondition<LoginViewModel>(this, (vm, parameter) => vm.Passwort != null && vm.Passwort.Length > 0));
            _ErrorText = null;
            _ReasonText = null;
            _Bestand = null;
            _ProzessName = null;
        }

        public ConditionCommand LoginCommand
        {
            get
            {
                return _LoginCommand;
            }
            set
            {
                _LoginCommand = value;
            }
        }

        public string ErrorText
        {
            get
            {
                return _ErrorText;
            }
            // Only the login command writes the error text, while the view can still bind to it
            // and read it.
            private set
            {
                _ErrorText = value;
                Changed("ErrorText");
            }
        }

        public string ReasonText
        {
            get
            {
                return _ReasonText;
            }
            set
            {
                _ReasonText = value;
                Changed("ReasonText");
            }
        }

        public string Bestand
        {
            get
            {
                return _Bestand;
            }
            set
            {
                _Bestand = value;
                Changed("Bestand");
            }
        }

        public string ProzessName
        {
            get
            {
                return _ProzessName;
            }
            set
            {
                _ProzessName = value;
                Changed("ProzessName");
            }
        }



        public string Benutzername
        {
            get
            {
                return _Benutzername;
            }
            set
            {
                _Benutzername = value;
                Changed("Benutzername");
            }
        }

        public string Passwort
        {
            get
            {
                return _Passwort;
            }
            set
            {
                _Passwort = value;
                Changed("Passwort");
            }
        }

        /// <summary>
        /// Passing no name throws instead of raising a change event with a null name.
        /// </summary>
        public void Changed(string Propname = null)
        {
            if(Propname == null)
            {
                throw new InvalidOperationException("Changed benötigt einen Property namen oder eine einfache Funktion mit Object.Property");
            }
            // The handler is copied to a local first, so a subscriber leaving between the null
            // check and the call cannot cause a null call.
            PropertyChangedEventHandler propertyChangedEvent = PropertyChanged;
            if(propertyChangedEvent != null)
            {
                propertyChangedEvent(this, new PropertyChangedEventArgs(Propname));
            }
        }

        /// <summary>
        /// Accepts only a lambda such as vm =&gt; vm.Passwort whose body is a unary node, for
        /// example a conversion to object, wrapping a property read on the parameter. It then
        /// forwards that property's name to Changed(string), and any other shape throws.
        /// </summary>
        public void Changed(Expression<Func<LoginViewModel, object>> Expression)
        {
            if(Expression.Body is UnaryExpression && ((UnaryExpression)Expression.Body).Operand is MemberExpression && ((MemberExpression)((UnaryExpression)Expression.Body).Operand).Expression is ParameterExpression && ((MemberExpression)((UnaryExpression)Expression.Body).Operand).Member is System.Reflection.PropertyInfo)
            {
                Changed(((MemberExpression)((UnaryExpression)Expression.Body).Operand).Member.Name);
                return;
            }
            throw new InvalidOperationException("Changed benötigt einen Property namen, eine einfache Funktion mit Object.Property oder muss aus der gewünschten Property aus aufgerufen werden");
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
