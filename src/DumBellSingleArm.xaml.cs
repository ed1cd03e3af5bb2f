namespace obvetia
{
    /// <summary>
    /// Code-behind for the DumBellSingleArm page which displays workout information.
    /// </summary>
    public partial class DumBellSingleArm : ContentPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DumBellSingleArm"/> class.
        /// </summary>
        public DumBellSingleArm()
        {
            // Builds the layout declared in DumBellSingleArm.xaml; without it the page stays
            // empty.
            InitializeComponent();
        }
    }
}
