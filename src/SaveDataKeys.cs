/// <summary>
/// Holds five public string constants, letting callers reference each fixed key text by name
/// instead of repeating its literal.
/// </summary>
public class SaveDataKeys {
    public const string SCORE = "masalahBuatLoe";
    public const string HIGHSCORE = "BeliPembalutDiPasar";
    public const string IS_HIGHSCORE = "AnakAyamPergiKePasar";
    public const string USED_QUIZ_DATA = "kamuKoqNakalSiniPapaTabok";
    public const string PLAY_WITH_EXTRA = "berapaSatuDitambahSatu";
}
