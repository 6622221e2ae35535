/// <summary>
/// Flag contract: isTutorialTipsLanguageRefresh is read and set as a bool.
/// </summary>
public interface ITutorialTipsLanguageRefreshEntity
{
    bool isTutorialTipsLanguageRefresh { get; set; }
}
