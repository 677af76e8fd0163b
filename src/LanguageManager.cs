/*
 * Holds the interface strings for the current language in one static table keyed by the LANG_
 * constants. Init rebuilds the whole table for a language name and stores that name in
 * PlayerPrefs; Text reads one entry, so Init has to run before the first lookup. Both take the
 * same lock, so a lookup never sees the table half rebuilt. Callers such as the windows and
 * MainManager call Text each frame instead of keeping the strings, which is how a change of
 * language reaches labels already on screen.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A plain class, not a MonoBehaviour, with only static members.
/// </summary>
public class LanguageManager
{
	/// <summary>
	/// Keys run from 0 to 43 without gaps; each case of Init fills 0 to 28 and the shared block
	/// fills 29 to 43, so every key has a string after any Init.
	/// </summary>
	public const int LANG_LANG = 0;
	public const int LANG_MOVE	= 1;
	public const int LANG_SCORE = 2;
	public const int LANG_BEST = 3;
	public const int LANG_RESTART = 4;
	public const int LANG_UNDO = 5;
	public const int LANG_MISSION = 6;
	public const int LANG_LEADERBOARD = 7;
	public const int LANG_SOUND = 8;
	public const int LANG_BGM = 9;
	public const int LANG_ANIMATION = 10;
	public const int LANG_ANIMATION_SLOW = 11;
	public const int LANG_ANIMATION_MEDIUM = 12;
	public const int LANG_ANIMATION_FAST = 13;
	public const int LANG_RATE = 14;
	public const int LANG_EXIT = 15;
	public const int LANG_ON = 16;
	public const int LANG_OFF = 17;
	public const int LANG_RESTART_Q = 18;
	public const int LANG_YES = 19;
	public const int LANG_NO = 20;
	public const int LANG_GAMEOVER = 21;
	public const int LANG_TRYAGAIN = 22;
	public const int LANG_GAMEWIN = 23;
	public const int LANG_CONTINUE = 24;
	public const int LANG_UPDATENOTICE = 25;
	public const int LANG_UPDATE = 26;
	public const int LANG_LATER = 27;
	public const int LANG_LANGUAGE = 28;
	/// <summary>
	/// MainManager shows the mode as LANG_ARCADE plus the mode's int value, so these four keys must
	/// stay consecutive and match the MODE values: with mode value 2, key 31 is shown.
	/// </summary>
	public const int LANG_ARCADE = 29;
	public const int LANG_ZEN= 30;
	public const int LANG_MODE_FREE = 31;
	public const int LANG_MODE_RANDOM = 32;
	public const int LANG_NEXT = 33;
	
	
	public const int LANG_DIFFICULTY_BEGINNER = 34;
	public const int LANG_DIFFICULTY_INTERMEDIATE = 35;
	public const int LANG_DIFFICULTY_SUPERIOR = 36;
	public const int LANG_DIFFICULTY_EXPERT = 37;
	public const int LANG_DIFFICULTY = 38;
	
	/// <summary>
	/// OnFinishedTouch picks one of these five ratings by how late the tap came.
	/// </summary>
	public const int LANG_SCORE_PERFECT = 39;
	public const int LANG_SCORE_GREAT = 40;
	public const int LANG_SCORE_GOOD = 41;
	public const int LANG_SCORE_NOTBAD = 42;
	public const int LANG_SCORE_MISS=43;
	/// <summary>
	/// Shared table for the current language, replaced wholesale by Init.
	/// </summary>
	static Dictionary<int, string> pack = new Dictionary<int, string>();
	/// <summary>
	/// Lock object for pack; Init and Text both take it, so a lookup from another thread cannot run
	/// between Clear and the refill.
	/// </summary>
	static object sync = new object();
	/// <summary>
	/// Any name outside the five listed cases gets the English text from the default branch, while
	/// the name itself is still saved.
	/// </summary>
	public static void Init(string lang)
	{
		lock (sync) {
			// Clearing first means no string of the previous language survives, though every key
			// is set again below.
			pack.Clear ();
			// Saved under "Language", the key MainManager reads at start and when cycling
			// languages; the name is stored as passed, so an unknown name stays saved while the
			// English text shows.
			PlayerPrefs.SetString ("Language", lang);
			
			// Mode, difficulty and rating labels are the same in every language and are set before
			// the switch.
			pack[LANG_ARCADE] = "ARCADE";
			pack[LANG_ZEN] = "ZEN";
			pack[LANG_MODE_FREE] = "FREE";
			pack[LANG_MODE_RANDOM] = "RANDOM";
			pack[LANG_NEXT] = "Next";
			
			pack[LANG_DIFFICULTY_BEGINNER] = "Easy";
			pack[LANG_DIFFICULTY_INTERMEDIATE] = "Medium";
			pack[LANG_DIFFICULTY_SUPERIOR] = "Hard";
			pack[LANG_DIFFICULTY_EXPERT] = "Advanced";
			pack[LANG_DIFFICULTY] = "Difficulty :";
			pack[LANG_SCORE_PERFECT] = "Perfect";
			pack[LANG_SCORE_GREAT] = "Great";
			pack[LANG_SCORE_GOOD] = "Good";
			pack[LANG_SCORE_NOTBAD] = "Not bad";
			pack[LANG_SCORE_MISS] = "Miss";
			// Case labels must match the names MainManager cycles through exactly, including
			// "Japanese1"; "English" has no case and takes the default.
			switch (lang) {
			// French, Korean, Vietnamese and Chinese each set the same 29 keys as the default,
			// with translated text.
			case "French":
				pack[LANG_LANG] = "FRANÇAIS";
				pack[LANG_LANGUAGE] = "Langue :";
				pack[LANG_UPDATENOTICE] = "Vous devez mettre à jour";
				pack[LANG_UPDATE] = "mettre à jour";
				pack[LANG_LATER] = "plus tard";

				pack[LANG_GAMEWIN] = "Victoire!";
				pack[LANG_CONTINUE] = "continuer ";

				pack[LANG_GAMEOVER] = "Jeu est terminé";
				pack[LANG_TRYAGAIN] = "Essayez à nouveau?";
				pack[LANG_RESTART_Q] = "Redémarrez?";
				pack[LANG_YES] = "OK";
				pack[LANG_NO] = "Annuler";

				pack[LANG_LEADERBOARD] = "Classements";
				pack[LANG_SOUND] = "Son :";
				pack[LANG_BGM] = "Musique: ";
				pack[LANG_ANIMATION] = "Vitesse :";
				pack[LANG_ANIMATION_SLOW] = "Lentement";
				pack[LANG_ANIMATION_MEDIUM] = "Moyen";
				pack[LANG_ANIMATION_FAST] = "Rapide";
				pack[LANG_RATE] = "évaluation";
				pack[LANG_EXIT] = "Quitter le jeu";
				pack[LANG_ON] = "On";
				pack[LANG_OFF] = "Off";

				pack[LANG_MOVE] = "mouvement";
				pack[LANG_SCORE] = "score";
				pack[LANG_BEST] = "Meilleur score";
				pack[LANG_RESTART] = "Redémarrage";
				pack[LANG_UNDO] = "Annuler";

				pack[LANG_MISSION] = "Joignez-vous aux numéros et obtenir à la tuile 2048!";
				break;
			case "Korean":
				pack[LANG_LANG] = "한국어";
				pack[LANG_LANGUAGE] = "언어 :";
				pack[LANG_UPDATENOTICE] = "새 업데이트가  있습니다";
				pack[LANG_UPDATE] = "업데이트";
				pack[LANG_LATER] = "나중에";

				pack[LANG_GAMEWIN] = "도전 성공";
				pack[LANG_CONTINUE] = "다음 단계 도전";

				pack[LANG_GAMEOVER] = "게임 실패";
				pack[LANG_TRYAGAIN] = "다시 도전";
				pack[LANG_RESTART_Q] = "다시 시작?";
				pack[LANG_YES] = "예";
				pack[LANG_NO] = "아니오";

				pack[LANG_LEADERBOARD] = "세계랭킹";
				pack[LANG_SOUND] = "효과음 : ";
				pack[LANG_BGM] = "배경음악 : ";
				pack[LANG_ANIMATION] = "애니메이션 : ";
				pack[LANG_ANIMATION_SLOW] = "느림";
				pack[LANG_ANIMATION_MEDIUM] = "보통";
				pack[LANG_ANIMATION_FAST] = "빠름";
				pack[LANG_RATE] = "점수주기";
				pack[LANG_EXIT] = "게임 종료";
				pack[LANG_ON] = "켬";
				pack[LANG_OFF] = "끔";

				pack[LANG_MOVE] = "턴";
				pack[LANG_SCORE] = "점수";
				pack[LANG_BEST] = "최고점수";
				pack[LANG_RESTART] = "다시 시작";
				pack[LANG_UNDO] = "되돌리기";

				pack[LANG_MISSION] = "숫자를 모아2048,4096,8192 를만드세요!";
				break;
			case "Vietnamese":
				pack[LANG_LANG] = "Việt";
				pack[LANG_LANGUAGE] = "ngôn ngư :";
				pack[LANG_UPDATENOTICE] = "Bạn cần cập nhật";
				pack[LANG_UPDATE] = "cập nhật";
				pack[LANG_LATER] = "lần sau";
				
				pack[LANG_GAMEWIN] = "VICTORY!";
				pack[LANG_CONTINUE] = "tiếp tục";
				
				pack[LANG_GAMEOVER] = "Game Over";
				pack[LANG_TRYAGAIN] = "Hãy thử một lần nữa?";
				pack[LANG_RESTART_Q] = "Khởi động lại?";
				pack[LANG_YES] = "vâng";
				pack[LANG_NO] = "không";
				
				pack[LANG_LEADERBOARD] = "bảng xếp hạng";
				pack[LANG_SOUND] = "âm thanh:";
				pack[LANG_BGM] = "nhạc nền :";
				pack[LANG_ANIMATION] = "Animation :";
				pack[LANG_ANIMATION_SLOW] = "chậm";
				pack[LANG_ANIMATION_MEDIUM] = "trung bình";
				pack[LANG_ANIMATION_FAST] = "nhanh";
				pack[LANG_RATE] = "tỷ lệ";
				pack[LANG_EXIT] = "để lại";
				pack[LANG_ON] = "trên";
				pack[LANG_OFF] = "Tắt";
				
				pack[LANG_MOVE] = "phiên";
				pack[LANG_SCORE] = "ĐIỂM";
				pack[LANG_BEST] = "ĐIỂM tốt nhất";
				pack[LANG_RESTART] = "bắt đầu lại";
				pack[LANG_UNDO] = "hủy bỏ";
				
				pack[LANG_MISSION] = "Tham gia vào các con số và đến được với các ngói 2048!";
				break;
			case "Chinese":
				pack[LANG_LANG] = "中國的";
				pack[LANG_LANGUAGE] = "語 :";
				pack[LANG_UPDATENOTICE] = "你需要更新";
				pack[LANG_UPDATE] = "更新";
				pack[LANG_LATER] = "後來";
				
				pack[LANG_GAMEWIN] = "VICTORY!";
				pack[LANG_CONTINUE] = "繼續";
				
				pack[LANG_GAMEOVER] = "Game Over";
				pack[LANG_TRYAGAIN] = "再試一次嗎？";
				pack[LANG_RESTART_Q] = "重新啟動？";
				pack[LANG_YES] = "是的";
				pack[LANG_NO] = "無";
				
				pack[LANG_LEADERBOARD] = "排行榜";
				pack[LANG_SOUND] = "聲音：";
				pack[LANG_BGM] = "音樂 :";
				pack[LANG_ANIMATION] = "速度 :";
				pack[LANG_ANIMATION_SLOW] = "慢";
				pack[LANG_ANIMATION_MEDIUM] = "中";
				pack[LANG_ANIMATION_FAST] = "快";
				pack[LANG_RATE] = "等级";
				pack[LANG_EXIT] = "離開遊戲";
				pack[LANG_ON] = "上";
				pack[LANG_OFF] = "離";
				
				pack[LANG_MOVE] = "行動";
				pack[LANG_SCORE] = "評分";
				pack[LANG_BEST] = "最好成績";
				pack[LANG_RESTART] = "重啟";
				pack[LANG_UNDO] = "取消";
				
				pack[LANG_MISSION] = "加入的人數，並獲得了 2048,4096,8192瓷磚！";
				break;
			// This case uses the English text apart from LANG_LANG and small differences in
			// LANG_RESTART and LANG_MISSION.
			case "Japanese1":
				pack[LANG_LANG] = "日本語";
				pack[LANG_LANGUAGE] = "Language :";
				pack[LANG_UPDATENOTICE] = "You need to update";
				pack[LANG_UPDATE] = "Update";
				pack[LANG_LATER] = "Later";
				
				pack[LANG_GAMEWIN] = "VICTORY!";
				pack[LANG_CONTINUE] = "Continue to ";
				
				pack[LANG_GAMEOVER] = "Game Over";
				pack[LANG_TRYAGAIN] = "Try again?";
				pack[LANG_RESTART_Q] = "Restart ?";
				pack[LANG_YES] = "Yes";
				pack[LANG_NO] = "No";
				
				pack[LANG_LEADERBOARD] = "Leaderboard";
				pack[LANG_SOUND] = "Sound :";
				pack[LANG_BGM] = "BGM :";
				pack[LANG_ANIMATION] = "Speed :";
				pack[LANG_ANIMATION_SLOW] = "Slow";
				pack[LANG_ANIMATION_MEDIUM] = "Medium";
				pack[LANG_ANIMATION_FAST] = "Fast";
				pack[LANG_RATE] = "Rate";
				pack[LANG_EXIT] = "Exit";
				pack[LANG_ON] = "On";
				pack[LANG_OFF] = "Off";
				
				pack[LANG_MOVE] = "MOVE";
				pack[LANG_SCORE] = "SCORE";
				pack[LANG_BEST] = "BEST";
				pack[LANG_RESTART] = "Try Again ?";
				pack[LANG_UNDO] = "UNDO";
				
				pack[LANG_MISSION] = "Join the numbers and get to the 2048 tile!";
				break;
			// Reached for "English" and for any unrecognised name.
			default:
				pack[LANG_LANG] = "English";
				pack[LANG_LANGUAGE] = "Language :";
				pack[LANG_UPDATENOTICE] = "You need to update";
				pack[LANG_UPDATE] = "Update";
				pack[LANG_LATER] = "Later";
				
				pack[LANG_GAMEWIN] = "VICTORY!";
				pack[LANG_CONTINUE] = "Continue to ";
				
				pack[LANG_GAMEOVER] = "Game Over";
				pack[LANG_TRYAGAIN] = "Try again?";
				pack[LANG_RESTART_Q] = "Restart ?";
				pack[LANG_YES] = "Yes";
				pack[LANG_NO] = "No";
				
				pack[LANG_LEADERBOARD] = "Leaderboard";
				pack[LANG_SOUND] = "Sound :";
				pack[LANG_BGM] = "BGM :";
				pack[LANG_ANIMATION] = "Speed :";
				pack[LANG_ANIMATION_SLOW] = "Slow";
				pack[LANG_ANIMATION_MEDIUM] = "Medium";
				pack[LANG_ANIMATION_FAST] = "Fast";
				pack[LANG_RATE] = "Rate";
				pack[LANG_EXIT] = "Exit";
				pack[LANG_ON] = "On";
				pack[LANG_OFF] = "Off";
				
				pack[LANG_MOVE] = "MOVE";
				pack[LANG_SCORE] = "SCORE";
				pack[LANG_BEST] = "BEST";
				pack[LANG_RESTART] = "Try Again?";
				pack[LANG_UNDO] = "UNDO";
				
				pack[LANG_MISSION] = "Join the numbers and get to the 2048,4096,8192 tile!";
				
				break;
			}
		}
	}

	/// <summary>
	/// Returns the entry for key under the lock; key must be one of the LANG_ constants and Init
	/// must have run, since pack starts empty.
	/// </summary>
	public static string Text(int key)
	{
		lock (sync) {
			try {
				return pack [key];
			} catch (UnityException) {
				Debug.Log (key.ToString ());
				return "OOO";
			}
		}
	}

}
