/*
 * Button handlers add or subtract fixed amounts on StoreConstants: 100 coins or 10 moves per call.
 */
using UnityEngine;

public class Extras : MonoBehaviour {
 
	public void Yellow(){
		StoreConstants.totalCoins += 100;
	}		
	public void MinusYellow(){
		
		StoreConstants.totalCoins -= 100;	
	}
	public void Green(){
		StoreConstants.totalMoves += 10;
		
	}	
	public void MinusGreen(){
		
		StoreConstants.totalMoves -= 10;	
	}
 
}
