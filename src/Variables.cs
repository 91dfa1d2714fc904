using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static state shared with Kitchen. Static fields are not shown in the Inspector, so the headers
/// here only group the code.
/// </summary>
public class Variables : MonoBehaviour {
    [Header("Числа")]
    public static long ap;
    /// <summary>
    /// Points per click, set between 1 and 5 by Kitchen's combo tiers.
    /// </summary>
    public static int apm = 1;

    [Header("Булевы")]
    public static bool Warning;
    /// <summary>
    /// True until the welcome panel is first shown; Kitchen.Awake overwrites it from the save.
    /// </summary>
    public static bool FirstTime = true;

    [Header("Текстовые")]
    public static string wt_rus;
    public static string wt_eng;
    public static string wt_music_eng;
    public static string wt_music_rus;
    public static string wt_header_eng;
    public static string wt_header_rus;
    public static string button_wt_rus;
    public static string button_wt_eng;
    public static string exit_rus;
    public static string exit_eng;
    public static string buttons_yes_rus;
    public static string buttons_yes_eng;
    public static string buttons_no_rus;
    public static string buttons_no_eng;
    public static string top_start_rus;
    public static string top_start_eng;
    public static string error_mesg_rus;
    public static string error_mesg_eng;
    /// <summary>
    /// Texts are assigned here, so they stay null until this Start runs. Kitchen rewrites its
    /// labels every frame and picks them up once they are set.
    /// </summary>
    void Start () {

        top_start_rus = "Начните кликать";
        top_start_eng = "Start click";
        wt_header_eng = "Welcome to Pizza Master!";
        wt_header_rus = "Добро пожаловать!";
        wt_rus = "Спасибо за загрузку приложения! На текущий момент времени, игра находится в раннем доступе и реализована лишь малая часть от планируемого функционала. В дальнейшем мы планируем сделать: Продуктовую Лавку, для улучшения пиццы; Магазин Улучшений, чтобы быть максимально продуктивным и бонусную мини-игру! Это наша первая игра и мы хотели бы получать от Вас конструктивную критику, о том что Вам нравится, а что нет. Прошу отправляйте сообщения на email: feedback@pizza-studio.example.";
        wt_eng = "Thank you for downloading! Currently this game is on Early Access! And we have made only a tiny part of big plan! In next updates you may see: Market, Upgrade Shop and little mini-games! This is our first game and we want to recieve your opinion about it! Please, send email to feedback@pizza-studio.example";
        wt_music_eng = "Music by: Rocket Power Kevin MacLeod";
        wt_music_rus = "Музыка: Rocket Power Kevin MacLeod";
        exit_rus = "Уже уходите?";
        exit_eng = "You going to exit?";
        buttons_yes_rus = "Да";
        buttons_yes_eng = "Yes";
        buttons_no_rus = "Нет";
        buttons_no_eng = "No";
        button_wt_rus = "Понятно";
        button_wt_eng = "Ooookey";
        error_mesg_rus = "Не удалось авторизоваться на Google Play Games! Пожалуйста, проверьте ваше соединениес интернет либо обновите приложение Play Games";
        error_mesg_eng = "Google Play Games authentication failed! Please check your connection to internet or update Play Games app via Play Market";
    }
    
   void Update () {
		
	}
}
