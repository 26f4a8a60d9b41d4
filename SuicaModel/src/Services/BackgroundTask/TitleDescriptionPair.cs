namespace Suica.Model.Services.BackgroundTask
{
    /// <summary>
    /// The title and description shown with the indicator while a background task runs.
    /// </summary>
    public class TitleDescriptionPair
    {
        public TitleDescriptionPair(string title, string description)
        {
            Title = title;
            Description = description;
        }

        public string Title { get; }

        public string Description { get; }
    }
}
