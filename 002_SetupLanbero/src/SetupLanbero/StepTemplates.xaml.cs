namespace SetupLanbero
{
    /// <summary>
    /// The wizard's templates. A dictionary with a class, so that its templates can use x:Bind.
    /// </summary>
    public partial class StepTemplates
    {
        public StepTemplates()
        {
            InitializeComponent();
        }
    }
}
