using UnityEngine;

/// <summary>
/// Members are numbered from zero in declared order, so reordering them changes any stored or
/// serialized values.
/// </summary>
public enum GameState
{
	WAIT_NEW_QUIZ,		//Warten auf eine neue Frage
	RUNNING, 			//in Bearbeitung
	PAUSE, 				//Pausen Modus
	OFFER_EXTRA_TIME,	//Angebot für Extra Zeit
	GAME_OVER,			//Spiel vorbei
	MULTIPLAYER_ENDED	//Multiplayer beendet
}

public enum MODE{
	SINGLE,MULTIPLAYER
}

public enum NEXTPEER_STATE{		  
	IDLE,
	STARTED,
	WAIT_TO_END,
	ENDED		//Peer hat beendet
}

public enum Comparator
{
	MORE,			//grösser als
	LESS,			//kleiner als
	MORE_OR_EQUAL,	//grösser oder gleich als
	LESS_OR_EQUAL,	//kleiner oder gleich als
	EQUAL			//gleich als
}

public enum BGMState{
	PLAY,STOP
}

public enum BackResponses{
	QUIT,GOTO_LEVEL
}
