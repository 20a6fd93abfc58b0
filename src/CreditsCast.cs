/*
 * Fills the credits cast page with two aligned columns: player names and a comic role title on the
 * matching line. Titles are drawn in order from a fixed list, which is reshuffled each time it
 * wraps. When scores are shown, the top title is a winner title, and with the negativeVo setting
 * on the last is a loser title. StoreText limits the page's fading graphics to these two columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CreditsCast : CreditsPage
{
    [SerializeField] 
    private TMP_Text _namesText = null;
    [SerializeField] 
    private TMP_Text _rolesText = null;
    [SerializeField]
    private TMP_Text _dotLengthHelper = null;

    /// <summary>
    /// Pool of role titles, reordered in place by Shuffle each time it is used up.
    /// </summary>
    private string[] _roles = new string[]
    {
		"Мужчина с зонтиком",
		"Ребёнок на собаке",
		"Уродливая девушка",
		"Рыжеволосый мужчина",
		"Харе Кришна",
		"Ужасная собака",
		"Вонючий заключенный",
		"Разведённый мужчина",
		"Сексуальная гостья",
		"Друг Захара",
		"Мужчина из такси",
		"Парень с хот-догами",
		"Продавец футболок",
		"Парень с вечеринки",
		"Пукающая женщина",
		"Хитрый засранец",
		"Китаец-засланец",
		"Клиент из пиццерии",
		"Дирижёр оркестра",
		"Иван Ураганов",
		"Труп (номер два)",
		"Злой парень",
		"Сердитый секретарь",
		"Пляжный турист",
		"Красивый охранник",
		"Медик из Воронежа",
		"Корейский ребёнок",
		"Киборг-убийца",
		"Старый фермер",
		"Второй пилот",
		"Сексуальная леди",
		"Старый гольфист",
		"Надоедливый британец",
		"Парамедик",
		"Уродливый культурист",
		"Мужчина на пирсе",
		"Сердитый автомобилист",
		"Гордей Ложкин",
		"Надоедливый ребёнок",
		"Посетитель концерта",
		"Человек с пятном",
		"Старый спасатель",
		"Девушка со скакалкой",
		"Жуткий ребёнок",
		"Голый мужчина",
		"Сумасшедший фанат",
		"Влад Камень",
		"Сексуальный агент ФБР",
		"Арлекино",
		"Польский рабочий",
		"Тренер по волейболу",
		"Толстый ребёнок",
		"Лидер группы",
		"Стюардесса",
		"Вторая жена",
		"Шокированная женщина",
		"Злой русский",
		"Шутник",
		"Тимофей Сковородкин",
		"Молодой коп",
		"Жокей",
		"Большой папочка",
		"Мама Мамамикса",
		"Крошка Антошка",
		"Гость банкета",
		"Метрдотель",
		"Высокий парень",
		"Жирная печень",
		"Цифровая пчела",
		"Сонный шеф-повар",
		"Футбольный хулиган",
		"Осёл",
		"Пьяный дантист",
		"Неудачник-музыкант",
		"Мёртвая королева",
		"Дерзкий модельер",
		"Бармен",
		"Чокнутый метеоролог",
		"Грустный работник",
		"Женщина-пристав",
		"Автомеханик",
		"Помощник тако",
		"Вонючий дипломат",
		"Человек-лёд",
		"Девушка Марка",
		"Счастливчик",
		"Пудель Сергея",
		"Вонючая женщина",
		"Козявка",
		"Мойщик окон",
		"Жевательная резинка",
		"Беззубый малыш",
		"Пожарный",
		"Сборщик средств",
		"Доктор Иван",
		"Валенок",
		"Глухой диктор",
		"Слепой водитель",
		"Водитель автобуса",
		"Жертва ожогов",
		"Любитель гонок",

    };
    /// <summary>
    /// Starts past the end, so the first GenerateTitles call wraps to 0 and shuffles before taking
    /// any title. The index persists, so later credits continue through the same shuffled order.
    /// </summary>
    private int _rolesIndex = 10000;

    /// <summary>
    /// Lists the players one a line beside their titles; with scores, the highest score first.
    /// </summary>
    public void UpdateDisplay(List<LeaderboardEntry> entries, bool displayingScores)
    {
        var players = displayingScores ? entries.OrderByDescending(e => e.score).ToList() : entries;
        _namesText.text = string.Join("\n", players.Select(e => e.name));
        // Titles depend only on the entry count, so title line i sits beside name line i in
        // whichever order the names were listed.
        _rolesText.text = string.Join("\n", GenerateTitles(entries.Count, displayingScores));
    }

    /// <summary>
    /// Overrides the base child search, so only these two columns fade, not _dotLengthHelper or
    /// other child graphics.
    /// </summary>
    protected override void StoreText()
    {
        _graphics = new TMP_Text[]
        {
            _namesText,
            _rolesText
        };
    }

    /// <summary>
    /// Example: 4 entries with scores and negativeVo gives the winner title, number = 3, two pool
    /// titles, then the loser title, 4 lines in all. With 1 entry the same settings give number = 0
    /// and return the winner and loser titles.
    /// </summary>
    private List<string> GenerateTitles(int number, bool displayingScores)
    {
        var titles = new List<string>();
        if (displayingScores)
            titles.Add("Победитель");
        var negativeVo = SaveDataManager.Instance.GetGameSettings().negativeVo;
        if (negativeVo && displayingScores)
            number--;
        while (titles.Count < number)
        {
            _rolesIndex++;
            // At the end of the pool, wrap to 0 and shuffle before reuse.
            if (_rolesIndex >= _roles.Length)
            {
                _rolesIndex = 0;
                _roles.Shuffle();
            }
            titles.Add(_roles[_rolesIndex]);
        }
        if (negativeVo && displayingScores)
            titles.Add("Неудачник");
        return titles;
    }
}
