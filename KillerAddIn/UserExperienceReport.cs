namespace KillerAddIn
{
    /// the parts of the program whose use is reported
    public enum UserExperienceReportFeatures
    {
        /// <summary>
        /// Numbers are explicit and skip values. Renumbering one changes what that reported value
        /// stands for.
        /// </summary>
        ReportFeature_KillerUIInterfaceVisibility = 1,
        ReportFeature_KillerUITrayIcon = 3
    }

    /// what happened to a reported part
    public enum UserExperienceReportFeatureEventTypes
    {
        ReportFeatureEventType_LoadStablished = 1,
        ReportFeatureEventType_MethodCalledToRemoveInterface = 2,
        ReportFeatureEventType_MiscUserInteraction = 5
    }

    /// the user's interactions with the tray icon
    public enum UserExperienceReportMiscInteractionType
    {
        /// <summary>
        /// Numbering starts at 23, not 0. Keep these numbers fixed like the other report values.
        /// </summary>
        ReportMiscInteractionType_PageChange = 23,
        ReportMiscInteractionType_StartDriver = 24,
        ReportMiscInteractionType_StopDriver = 25,
        ReportMiscInteractionType_Quit = 26
    }
}
