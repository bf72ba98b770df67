using UnityEngine;

/// <summary>
/// Keeps the money score and the lifetime score across sessions in PlayerPrefs under "money" and
/// "score".
/// </summary>
public class ScoreManager : MonoBehaviour {
	public TextMesh txt;
	public int score;
	public int level;
	public int lastScore;
	
	public float currTime;
	public float elapsed;
	
	public float multiplier;
	public int hours;
	public int minutes;
	public int tempMinutes;
	
	public int plantPercent;
	public int herbPercent;
	public int carnPercent;
	

	void Start(){
		//Check player preferences.
		if(PlayerPrefs.HasKey("money")){			
			score=PlayerPrefs.GetInt("money");
		}
		else{			
			score=0;
		}
		
		if(PlayerPrefs.HasKey("score")){
			lastScore=PlayerPrefs.GetInt("score");
		}
		else{
			lastScore=0;
		}
		
		//Calculate the level of the player based on his score.
		level=lastScore/10000;
	}
	/* Description: Updates the score and other components of the UI Screen.
	 * Input: Creature left. 
	 * Output: void.
	 * */	
	public void setText(int nPlants,int nHerb,int nCarn,int pointsPerCicle,
	                    int[] plantsLeft,int[] herbsLeft,int[] carnsLeft){
		
		int currCreatures=nPlants+nHerb+nCarn;
		
		
		currTime+=Time.deltaTime;
		
		elapsed += Time.deltaTime;
		//Caculate timmer Minutes:Seconds
		int auxMinutes=(int)currTime/60;
		// The cast applies before the division: 125.7 seconds gives 2 minutes and 5 seconds.
		int auxSeconds=(int)currTime%60;
		
		string zeroMin=string.Empty;
		string zeroSec=string.Empty;		
		
		
		if(auxSeconds<10){zeroSec="0";}
		if(auxMinutes<10){zeroMin="0";}
		
		//Calculate current percent
		if(nPlants!=0){
			// Each count is checked before dividing, so an empty population never divides by zero.
			// The truncated shares can add up to less than 100.
			plantPercent=(int)(((float)nPlants/(float)currCreatures)*100);
		}
		else{ plantPercent=0;}
		if(nHerb!=0){
			herbPercent=(int)(((float)nHerb/(float)currCreatures)*100);		
		}
		else{herbPercent=0;}
		if(nCarn!=0){
			carnPercent=(int)(((float)nCarn/(float)currCreatures)*100);
		}
		else{carnPercent=0;}
		
		
		//These statements are called every 15 seconds. 
		/***Calculate the points and set the multiplier *****/
		if (elapsed >= 15)
		{
			multiplier=1;
			// The bands can overlap at their limits, for example 35/45/20 against 25-35. The first
			// matching band wins.
			if((plantPercent>=25 && plantPercent <=35) && (herbPercent>=25 && herbPercent <=35) && (carnPercent>=25 && carnPercent <=35)){
				multiplier=100;				
			}
			else if((plantPercent>=5 && plantPercent <=15) && (herbPercent>=15 && herbPercent <=25) && (carnPercent>=65 && carnPercent <=75)){
				multiplier=10;									
			}
			else if((plantPercent>=65 && plantPercent <=75) && (herbPercent>=5 && herbPercent <=15) && (carnPercent>=15 && carnPercent <=25)){
				multiplier=5;								
			}
			else if((plantPercent>=35 && plantPercent <=45) && (herbPercent>=35 && herbPercent <=45) && (carnPercent>=15 && carnPercent <=25)){
				multiplier=2;		
			}
			
			/*********Statements to check if we eliminated all from one of the classes.**************************************/
			if(plantPercent==0){
				int tempSum=0;
				for(int z=0;z<plantsLeft.Length;z++){
					tempSum+=plantsLeft[z];
				}
				if(tempSum==0){
					save();
					Application.LoadLevel(2);
				}
			}
			if(herbPercent==0){
				int tempSum=0;
				for(int z=0;z<herbsLeft.Length;z++){
					tempSum+=herbsLeft[z];
				}
				if(tempSum==0){
					save();
					Application.LoadLevel(2);
				}
			}
			if(carnPercent==0){
				int tempSum=0;
				for(int z=0;z<carnsLeft.Length;z++){
					tempSum+=carnsLeft[z];
				}
				if(tempSum==0){
					save();
					Application.LoadLevel(2);
				}
			}
			elapsed -= 15;
		
			
			//Calculate score 
			int tempScore=(int)(pointsPerCicle*multiplier);
			score+=tempScore;
			
			//Calculate the level of the player based on his score.
			lastScore+=tempScore;
			level=lastScore/10000;
		}
		
		//print summary of scene
		txt.text = score 
			+ "\n" + plantPercent + "% " + herbPercent + "% " + carnPercent + "% x" + multiplier       
				+ "\nAlive " + (currCreatures)+"\n"				
				+"Timer: "+zeroMin+auxMinutes+":"+zeroSec+auxSeconds	
				+"\nLv "+level;	
		         	
		
	}
	/**Store preferences of the player when you exit the app or the current scene ***/
	void OnApplicationQuit(){
		save ();
	}
	/// <summary>
	/// The lifetime "score" grows by the change in money since the last save, which may be
	/// negative, so repeated saves do not count points twice.
	/// </summary>
	void save(){
		int savedMoney=0;
		int prevScore=0;
		
		if(PlayerPrefs.HasKey("score")){
			prevScore=PlayerPrefs.GetInt("score");
		}
		if(PlayerPrefs.HasKey("money")){
			savedMoney=PlayerPrefs.GetInt("money");
		}
		
		int moneyGained=score-savedMoney;
		
		
		PlayerPrefs.SetInt("money",score);
		PlayerPrefs.SetInt("score",prevScore+moneyGained);
		Debug.Log (moneyGained+","+score);
		PlayerPrefs.Save ();
	}
}
