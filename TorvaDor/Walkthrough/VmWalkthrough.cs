/*
 * Holds the state the walkthrough page binds to: three commands for its taps, plus arrow opacity
 * and visibility values and the visibility of the final label. Each setter goes through
 * SetProperty, so bound views receive change notifications.
 */
using XLabs.Data;
using System.Windows.Input;

namespace TorvaDor.Walkthrough
{
    public class VmWalkthrough : ObservableObject
    {
        #region Commands
        /// <summary>
        /// These commands are public and settable but not created here, so the owner of the view
        /// model must assign them before the bound taps can do anything.
        /// </summary>
        public ICommand ShowPrevInstructionItemCommand { get; set; }

        public ICommand ShowNextInstructionItemCommand { get; set; }

        public ICommand GoToBribeNorCommand { get; set; }
        #endregion

        #region Binding

        double _leftArrowOpacity;
        public double LeftArrowOpacity { get { return _leftArrowOpacity; } set { SetProperty(ref _leftArrowOpacity, value); } }

        double _rightArrowOpacity;
        public double RightArrowOpacity { get { return _rightArrowOpacity; } set { SetProperty(ref _rightArrowOpacity, value); } }

        bool _rightArrowIsVisible;
        public bool RightArrowIsVisible { get { return _rightArrowIsVisible; } set { SetProperty(ref _rightArrowIsVisible, value); } }

        bool _goToBribeNorIsVisible;
        public bool GoToBribeNorIsVisible { get { return _goToBribeNorIsVisible; } set { SetProperty(ref _goToBribeNorIsVisible, value); } }
        #endregion
    }
}
