// Stand-in for the maker's library UpControlLib, which cannot be had: message boxes.
using System;
using System.Windows.Forms;

namespace UpControlLib
{
    public class Msg
    {
        private readonly IWin32Window _owner;

        public Msg(IWin32Window owner)
        {
            _owner = owner;
        }

        /// <summary>Shows the box on the owner's UI thread, also when called from a worker thread.</summary>
        protected DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Func<DialogResult> show = () => MessageBox.Show(_owner, text, Application.ProductName, buttons, icon);
            Control control = _owner as Control;
            if (control != null && !control.IsDisposed && control.InvokeRequired)
            {
                return (DialogResult)control.Invoke(show);
            }
            return show();
        }

        public virtual bool ErrorHandler(string text)
        {
            Show(text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        public virtual bool ExceptionHandler(string text)
        {
            Show(text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        public virtual bool ExceptionExHandler(string text, Exception exception)
        {
            string detail = exception == null || exception.Message == text ? "" : Environment.NewLine + exception.Message;
            Show(text + detail, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        public virtual void InformationHandler(string text)
        {
            Show(text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public virtual void WarningHandler(string text)
        {
            Show(text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public virtual DialogResult OkCancelHandler(string text)
        {
            return Show(text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        public virtual DialogResult QuestionHandler(string text)
        {
            return Show(text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public virtual DialogResult YesNoCancelHandler(string text)
        {
            return Show(text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }
    }
}
