namespace GalroVex.Mobile.AppRefitInternalGenerated
{
    /// <summary>
    /// Marks the checked-in Refit clients (Refit.g.cs) so the linker keeps them.
    /// </summary>
    sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}
