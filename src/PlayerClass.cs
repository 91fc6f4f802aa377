using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A player on the road: its traveler, its purse, its points and its collection of cards.
/// </summary>
public class PlayerClass : MonoBehaviour {
	public int id;
	public string pseudo;
	public bool isIA;
	public bool isNeutre;
	public bool isLastArrived;
	public CharacterClass personnage;
	public int piece;
	public int pointDeVictoire;
	public int offrandeTemple; // Pièces données au temple depuis le début du jeu.
	public int currentOffrandeTemple; // Offrande choisie pour le passage au temple en cours.
	public int niveauPanoramaMer;
	public int niveauPanoramaMontagne;
	public int niveauPanoramaRiziere;
	public List<CardClass> collection = new List<CardClass>();
	public GameObject stationActuelle;
	public Color couleur;
	public GameObject mesh;
	public IAManager iaScript;

	public bool isDevotionAmuletActivated;
	public bool isFortuneAmuletActivated;
	public bool isFriendshipAmuletActivated;
	public bool isHealthAmuletActivated;
	public bool isHospitalityAmuletActivated;
	public bool isVitalityAmuletActivated;
}
