/*
 * Chooses which DataTemplate renders a milestone entry, based on the flags of MilestoneAction. The
 * five template properties are assigned from outside, and OnSelectTemplate returns one of them for
 * each item.
 */
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;

namespace GalroVex.Mobile.App.PageModels.TransportDetail
{
    public class MilestoneDataTemplateSelector : DataTemplateSelector
    {
        public MilestoneDataTemplateSelector()
        {
        }

        public DataTemplate MilestoneActionFinishDataTemplate { get; set; }
        public DataTemplate MilestoneActionFreightDocumentStatusDataTemplate { get; set; }
        public DataTemplate MilestoneActionTrailerCheckStatusDataTemplate { get; set; }
        public DataTemplate MilestoneActionLasiDataTemplate { get; set; }
        public DataTemplate MilestoneActionOpenDataTemplate { get; set; }


        /// <summary>
        /// Flags are checked in a fixed order and the first true one wins, so an item with a
        /// timestamp gets the finish template even if it is also a Lasi item. With no flag set, the
        /// open template is used, and the cast throws for any item that is not a MilestoneAction.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var milestoneAction = (MilestoneAction)item;
            if (milestoneAction.IsAvailableTimestamp)
                return MilestoneActionFinishDataTemplate;
            if (milestoneAction.IsFreightDocument)
                return MilestoneActionFreightDocumentStatusDataTemplate;
            if (milestoneAction.IsTrailerCheck)
                return MilestoneActionTrailerCheckStatusDataTemplate;
            if (milestoneAction.IsLasi)
                return MilestoneActionLasiDataTemplate;
          
            return MilestoneActionOpenDataTemplate;
        }
    }
}
