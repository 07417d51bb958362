/*
 * Runs a hex-grid card game: it builds every card template at start, keeps a row of upcoming
 * cards, places chosen cards on a 50×50 offset-row board and then settles each turn's money, share
 * value and card abilities through GameManager.current. A player click reaches SetCardNameToPlace,
 * which stores the selected card and shows the placement markers. A click on a marker then calls
 * the public PlaceCard, which removes the queue card, places the new card, pays its cost and runs
 * ProcessTurn. ProcessTurn refills the queue, applies every card in play and checks whether the
 * government bailout must be offered. The board array, the neighbour lists, the marker list and
 * the queue are all changed only through these methods.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;

public class CardManager : MonoBehaviour {
	private const int boardWidth = 50;
	private const int boardHeight = 50;

	/// <summary>
	/// World spacing between hex centres: x steps by hex_x_offset and y steps by hex_y_offset, and
	/// odd rows are pushed half a step right (see CoordToWorld).
	/// </summary>
	private const float hex_x_offset = 0.869f;
	private const float hex_y_offset = 0.758f;
	/// <summary>
	/// Queue card shown in the row that gets destroyed when cardToPlace is placed; null when the
	/// bailout card is placed, because that card is not in the queue.
	/// </summary>
	private GameObject queueCardToDestroy;
	public static CardManager current;
	/// <summary>
	/// Card picked for placement, set by SetCardNameToPlace or PlaceBailout and read by the public
	/// PlaceCard.
	/// </summary>
	private HexCard cardToPlace;
	public GameObject cardBackPrefab;
	public GameObject legalHexPrefab;
	/// <summary>
	/// Placement markers for empty cells next to placed cards; they are created hidden and shown
	/// only while an affordable card is selected.
	/// </summary>
	List<GameObject> legalHexes;
	/// <summary>
	/// Inactive card templates keyed by card name. After Start they no longer hold Headquarters or
	/// the bailout card, so random draws can never produce them.
	/// </summary>
	Dictionary<string, HexCard> cardPrototypes;
	/// <summary>
	/// Indexed [x, y]; a null entry is an empty cell.
	/// </summary>
	HexCard[,] gameBoard;
	/// <summary>
	/// Placed cards in placement order, which is also the order ProcessTurn applies them in.
	/// </summary>
	List<HexCard> cardsInPlay;
	/// <summary>
	/// Holds the same cards, in the same order, as the children of cardQueueInstance, because each
	/// new card is appended to both and removal takes it out of both.
	/// </summary>
	List<HexCard> cardQueue;
	public GameObject cardQueueInstance;
	HexCard bailoutCard;
	public GameObject bailoutWindow;

	/// <summary>
	/// The first numberPlayableCards cards of the queue can be clicked; Research Dept. raises this
	/// from 2 to 3.
	/// </summary>
	public int numberPlayableCards = 2;

// INITIALISATION
	// Use this for initialization
	void Start () {
		// Set here rather than at declaration, so CardManager.current stays null until this Start
		// has run.
		current = this;
		gameBoard = new HexCard[boardWidth,boardHeight];
		legalHexes = new List<GameObject>();
		cardQueue = new List<HexCard>();
		cardsInPlay = new List<HexCard>();
		// Must run before anything below, since every later step looks cards up in cardPrototypes.
		CreateCardPrototypes();
		// --------- game start ---------

		PlaceCard(cardPrototypes["Headquarters"], boardWidth / 2, boardHeight / 2);
		// Headquarters is placed before it is removed, so PlaceCard still finds it in the
		// dictionary and copies its ability. Its CalcLegalHexes call also creates the first six
		// markers around the centre cell (25, 25).
		cardPrototypes.Remove("Headquarters");
		bailoutCard = cardPrototypes["Government Bailout!"];
		cardPrototypes.Remove("Government Bailout!");

		// Four fixed opening cards. BailoutCheck reads cardQueue[0] through
		// cardQueue[numberPlayableCards-1], so the queue must be filled first.
		AddCardToQueue("Assembly Plant"); //assembly plant
		AddCardToQueue("Strip Mall"); //strip mall
		AddCardToQueue("Quality Assurance"); //quality assurance
		AddCardToQueue("Franchisee"); //franchisee


  		BailoutCheck();

	}

	// --------- public functions ---------
	void AddCardToQueue(string cardName){
		// Copies the inactive template, then activates the copy and puts it on the queue's layer.
		GameObject newCardGO = Instantiate(cardPrototypes[cardName].gameObject);
		newCardGO.name = cardName;
		newCardGO.GetComponentInChildren<TextMesh>(true).text = cardName;
		newCardGO.SetActive(true);
		//add to queue
		newCardGO.transform.SetParent(cardQueueInstance.transform);
		cardQueue.Add(newCardGO.GetComponent<HexCard>());

		// recursively set all children to the same layer
		SetLayerRecursively(newCardGO, cardQueueInstance.layer);
		RefreshCardQueue();
	}

	/// <summary>
	/// Random.Range(int, int) excludes its maximum, so each template still in the dictionary is
	/// picked with the same chance.
	/// </summary>
	void AddCardToQueue(){
		string newCardName = cardPrototypes.ElementAt(UnityEngine.Random.Range(0,cardPrototypes.Count)).Key;
		AddCardToQueue(newCardName);
	}

	/// <summary>
	/// Example with numberPlayableCards = 2: children 0, 1 and 2 land at x = -1.5, -0.5 and 0.5, so
	/// the playable cards sit left of the origin. Children 0 and 1 get a green edge if affordable
	/// and red if not, and child 2 is grey and cannot be clicked.
	/// </summary>
	void RefreshCardQueue(){ // sets card positions and enables/disables them at the front of queue
		for(int i = 0; i < cardQueueInstance.transform.childCount; ++i){
			Transform card;
			card = cardQueueInstance.transform.GetChild(i);
			// sets transform values as well to keep it neat
			card.localPosition = new Vector3(i-numberPlayableCards + 0.5f, 0f, 0f);

			if(i >= numberPlayableCards){
				// disable card flipping
				card.GetComponent<PlaceHexButton>().enabled = false;
				SetEdgeColor(card.gameObject, Color.grey);
			}
			else{
				card.GetComponent<PlaceHexButton>().enabled = true;
				if(card.GetComponent<HexCard>().cost > GameManager.current.money){
					SetEdgeColor(card.gameObject, Color.red);
				}
				else{
					SetEdgeColor(card.gameObject, Color.green);
				}

			}
		}
	}

	void SetBGColor(GameObject cardGO, Color col){
		cardGO.GetComponent<SpriteRenderer>().color = col;
	}

	void SetEdgeColor(GameObject cardGO, Color col){
		cardGO.transform.Find("HexCardBackground(Clone)/TileBackground-Edge").GetComponent<SpriteRenderer>().color = col;
	}

	/// <summary>
	/// Selecting a card the player cannot afford hides every marker, so no placement can be
	/// clicked.
	/// </summary>
	public void SetCardNameToPlace(HexCard card, GameObject queueCardToDestroy){ // from Hand script
		//card name to place
		this.cardToPlace = card;
		this.queueCardToDestroy = queueCardToDestroy;
		// show card hex placements
		if(card.cost <= GameManager.current.money){
			ShowLegalHexes();
		}
		else{
			HideLegalHexes();
		}

	}
	void ShowLegalHexes(){
		foreach(GameObject legalHex in legalHexes){
			legalHex.SetActive(true);
		}
	}
	void HideLegalHexes(){
		foreach(GameObject legalHex in legalHexes){
			legalHex.SetActive(false);
		}
	}

	// calculate legalHexes when a card is placed
	void CalcLegalHexes(GameObject placedTile){
		int x = placedTile.GetComponent<HexCard>().x;
		int y = placedTile.GetComponent<HexCard>().y;
		//left
		int indent = y % 2;
		if(GetHexAt(x-1,y) == null && GetNeighbours(x-1,y).Count == 1){
			GameObject hl = Instantiate(legalHexPrefab, CoordToWorld(x-1, y), Quaternion.identity);
			hl.GetComponent<HexLegal>().x = x-1;
			hl.GetComponent<HexLegal>().y = y;
			legalHexes.Add(hl);
		}
		if(GetHexAt(x+1,y) == null && GetNeighbours(x+1,y).Count == 1){
			GameObject hl = Instantiate(legalHexPrefab, CoordToWorld(x+1, y), Quaternion.identity);
			hl.GetComponent<HexLegal>().x = x+1;
			hl.GetComponent<HexLegal>().y = y;
			legalHexes.Add(hl);
		}
		if(GetHexAt(x-1+indent,y+1) == null && GetNeighbours(x-1+indent,y+1).Count == 1){
			GameObject hl = Instantiate(legalHexPrefab, CoordToWorld(x-1+indent, y + 1), Quaternion.identity);
			hl.GetComponent<HexLegal>().x = x-1+indent;
			hl.GetComponent<HexLegal>().y = y+1;
			legalHexes.Add(hl);
		}
		if(GetHexAt(x+indent,y+1) == null && GetNeighbours(x+indent,y+1).Count == 1){
			GameObject hl = Instantiate(legalHexPrefab, CoordToWorld(x+indent, y + 1), Quaternion.identity);
			hl.GetComponent<HexLegal>().x = x+indent;
			hl.GetComponent<HexLegal>().y = y+1;
			legalHexes.Add(hl);
		}
		if(GetHexAt(x-1+indent,y-1) == null && GetNeighbours(x-1+indent,y-1).Count == 1){
			GameObject hl = Instantiate(legalHexPrefab, CoordToWorld(x-1+indent, y - 1), Quaternion.identity);
			hl.GetComponent<HexLegal>().x = x-1+indent;
			hl.GetComponent<HexLegal>().y = y-1;
			legalHexes.Add(hl);
		}
		if(GetHexAt(x+indent,y-1) == null && GetNeighbours(x+indent,y-1).Count == 1){
			GameObject hl = Instantiate(legalHexPrefab, CoordToWorld(x+indent, y - 1), Quaternion.identity);
			hl.GetComponent<HexLegal>().x = x+indent;
			hl.GetComponent<HexLegal>().y = y-1;
			legalHexes.Add(hl);
		}


		// New markers start hidden, and so do all older ones, until the next card is selected.
		HideLegalHexes();
	}

	//return list of neighbourings tiles in order left,right,upleft,upright,downleft,downright
	List<HexCard> GetNeighbours(int x, int y){
		List<HexCard> neighbours = new List<HexCard>();
		int indent = y % 2;

		// get my six hexes
		neighbours.Add(GetHexAt(x-1,y));
		neighbours.Add(GetHexAt(x+1,y));
		neighbours.Add(GetHexAt(x-1+indent,y+1));
		neighbours.Add(GetHexAt(x+indent,y+1));
		neighbours.Add(GetHexAt(x-1+indent,y-1));
		neighbours.Add(GetHexAt(x+indent,y-1));

		// remove nulls
		for(int i = 0; i < neighbours.Count;){
			if(neighbours[i] == null){
				neighbours.RemoveAt(i);
			} else {
				++i;
			}				
		}
		return neighbours;
	}

	// return the hexcard in this position
	HexCard GetHexAt(int x, int y){
		// Coordinates off the board count as empty, so neighbour lookups near the edge need no
		// checks of their own.
		if(x < 0 || x >= boardWidth || y < 0 || y >= boardHeight){
			return null;
		}
		return gameBoard[x,y];
	}

	void RemoveFromQueue(GameObject cardGO){
		// PlaceBailout sets queueCardToDestroy to null, so in that case no queue card is removed
		// here.
		if(cardGO == null){ // bailout
			return;
		}
		cardQueue.Remove(cardGO.GetComponent<HexCard>());
		// The card is unparented before Destroy because Destroy only takes effect at the end of
		// the frame. Without this, RefreshCardQueue in the same frame would still count it as a
		// child.
		cardGO.transform.SetParent(null);
		Destroy(cardGO);
	}

	/// <summary>
	/// The queue size stays steady. The played card and the front card go out, and two random cards
	/// come in, so the four opening cards stay four until Research Dept. adds one.
	/// </summary>
	void ProcessTurn(){
		Debug.Log("----------- ProcessTurn -----------");
		RemoveFromQueue(cardQueue[0].gameObject);
		AddCardToQueue(); // random
		AddCardToQueue(); // random

		// calc income etc
		// apply any of Card's abilities
		// for all player cards...
		foreach (HexCard card in cardsInPlay.ToList()){
			GameManager.current.ChangeMoney(card, card.income, true); // income alter
			GameManager.current.ChangeShareValue(card, card.growth); // share value alter

			if(card.cardAbility != null){
	      		card.cardAbility (card);
			}
		}
		GameManager.current.ChangeTurnsLeft(null, -1);
		// Integer division: with money 35, (35-10)/10 = 2, so 2 money becomes 2 share value. Money
		// 15 gives 0, and money below 10 gives a negative result that Max clamps to 0.
		int wastedBurn = Mathf.Max( (GameManager.current.money - 10)/10, 0); //respect HQ minimum balance
		GameManager.current.ChangeMoney(null, -wastedBurn, true);
		GameManager.current.ChangeShareValue(null, wastedBurn);


		GameManager.current.UpdateTexts();

		RefreshCardQueue();
		// Runs after the queue refresh so that it checks the new front cards against the money
		// left after this turn.
		BailoutCheck();
	}

	/// <summary>
	/// Opens the bailout window only when none of the playable front cards costs no more than the
	/// current money.
	/// </summary>
	void BailoutCheck(){
		bool bailoutNeeded = true;
		for(int i = 0; i < numberPlayableCards; ++i){
			if(cardQueue[i].cost <= GameManager.current.money){
				bailoutNeeded = false;
				break; // 1 card enough
			}
		}
		if(bailoutNeeded){
			bailoutWindow.SetActive(true);
		}
		else{
			bailoutWindow.SetActive(false);
		}

	}

	/// <summary>
	/// Places the bailout card on a randomly chosen marker, whether or not it is shown. Its cost is
	/// -10, so the cost step in PlaceCard adds 10 money. With the front card dropped here and
	/// another in ProcessTurn, the queue still loses two cards against the two that ProcessTurn
	/// adds.
	/// </summary>
	public void PlaceBailout(){
		queueCardToDestroy = null;
		cardToPlace = bailoutCard;
		GameObject legalHex = legalHexes[UnityEngine.Random.Range(0,legalHexes.Count)];
		RemoveFromQueue(cardQueue[0].gameObject);
		PlaceCard(legalHex.GetComponent<HexLegal>().x, legalHex.GetComponent<HexLegal>().y, legalHex.GetComponent<HexLegal>());

	}
	/// <summary>
	/// The order matters. The card is placed before it is paid for so that ChangeMoney gets the
	/// placed instance, and ProcessTurn comes last, after the new card is already in cardsInPlay,
	/// so the new card earns its income on the turn it is played.
	/// </summary>
	public void PlaceCard(int x, int y,HexLegal legalHexToRemove){ // also processes turn
		// remove from queue
		RemoveFromQueue(queueCardToDestroy);
		// place card
		GameObject newCard = PlaceCard(cardToPlace, x, y);
		// pay cost
		GameManager.current.ChangeMoney(newCard.GetComponent<HexCard>(), -cardToPlace.cost, false);
		// remove legal hex
		legalHexes.Remove(legalHexToRemove.gameObject);
		ProcessTurn();
	}


	// --------- private functions ---------
	GameObject PlaceCard(HexCard cardPrototype, int x, int y){
		// Also used directly by Start and by CA_SpawnWasteDump. Those paths neither pay a cost nor
		// process a turn.
		GameObject newCard = Instantiate(cardPrototype.gameObject, CoordToWorld(x, y), Quaternion.identity);
		newCard.name = cardPrototype.cardName + "_" + x + "_" + y;
		// The lookup is by card name, so a card whose template was removed from the dictionary,
		// like the bailout card, keeps only what the copy carries.
		if(this.cardPrototypes.ContainsKey(cardPrototype.cardName)){
			newCard.GetComponent<HexCard>().cardAbility = this.cardPrototypes[cardPrototype.cardName].cardAbility; // restore the event method
		}
		newCard.SetActive(true);
		// Layer 0 moves the placed card off the queue's layer, which AddCardToQueue had set.
		SetLayerRecursively(newCard, 0);
		gameBoard[x,y] = newCard.GetComponent<HexCard>();
		newCard.GetComponent<HexCard>().x = x;
		newCard.GetComponent<HexCard>().y = y;
		cardsInPlay.Add(newCard.GetComponent<HexCard>());

		// remove edge (played cards background
		GameObject.Destroy(newCard.transform.Find("HexCardBackground(Clone)/TileBackground-Edge").gameObject);

		// Links both ways: the new card lists its occupied neighbours and each of them adds the
		// new card. Because of this, adjacency abilities on older cards see cards placed later.
		List<HexCard> neighbours = GetNeighbours(x,y);
    	newCard.GetComponent<HexCard>().neighbours = neighbours;
    	foreach (HexCard neighbour in neighbours){
    		neighbour.neighbours.Add(newCard.GetComponent<HexCard>());
    	}
    	CalcLegalHexes(newCard);
		// An ability can place a card on a cell that has a legal marker; the marker is taken off
		// the list, so no later placement or bailout lands on this card.
		legalHexes.RemoveAll(legalHex => legalHex.GetComponent<HexLegal>().x == x && legalHex.GetComponent<HexLegal>().y == y);

		// Removing PlaceHexButton stops a placed card from being clicked as if it were a queue
		// card.
		Destroy(newCard.GetComponent<PlaceHexButton>());
    	return newCard;

	}

	/// <summary>
	/// Passing true also reaches inactive children, so hidden parts of a card move layer too.
	/// </summary>
	public void SetLayerRecursively(GameObject go, int layerNumber){
		//'cause for loops are for losers, find all children objects (true means also find the disabled ones)
		foreach (Transform trans in go.GetComponentsInChildren<Transform>(true)){ 
			//assign layer to all children...
			trans.gameObject.layer = layerNumber;
		}
	}	

	/// <summary>
	/// Branches on the row parity of y. Example: (2, 1) is an odd row, giving (2.5 × 0.869, 1 ×
	/// 0.758) = (2.1725, 0.758), and (2, 2) gives (1.738, 1.516).
	/// </summary>
	public Vector2 CoordToWorld(int x, int y){
		if(y % 2 == 0){ // even column
			return new Vector2(x*hex_x_offset, y*hex_y_offset);
		}
		else{
			return new Vector2((x + 0.5f )*hex_x_offset, y*hex_y_offset);
		}
	}	

   	// runs at start
   	void CreateCard(string name, CardType cardType, string keyword, int cost, int income, int growth, string cardText, System.Action<HexCard> cardAbility){
		// base prefab since there's an issue
   		GameObject cardPrefab = new GameObject(name);
   		// Each template is a new root object under this manager, with the card-back prefab as its
   		// child.
   		cardPrefab.transform.SetParent(this.transform);


		GameObject cardBackSprite = Instantiate(cardBackPrefab);
		cardBackSprite.transform.SetParent(cardPrefab.transform, false);
   		// configure card
   		HexCard card = cardPrefab.AddComponent<HexCard>();
   		card.cardName = name;
   		card.cardType = cardType;
   		card.cardText = cardText;
   		card.cost = cost;
   		card.income = income;
   		card.growth = growth;
   		card.keyword = keyword;
   		card.cardAbility = cardAbility;

   		// configure sprites
   		cardBackSprite.GetComponent<SpriteRenderer>().color = HexCard.cardColors[(int)card.cardType];
   		string nilstring = "<quad material=5 size=1 x=0 y=0 width=0.0001 height=0.0001 />";

   		//configure texts
   		cardBackSprite.transform.Find("Card Title").GetComponentInChildren<TextMesh>().text = card.name;
   		cardBackSprite.transform.Find("Card Text").GetComponentInChildren<TextMesh>().text = card.cardText  + nilstring;
   		cardBackSprite.transform.Find("Card Type Icon").GetComponentInChildren<TextMesh>().text = HexCard.cardSymbols[(int)card.cardType] + nilstring;
   		cardBackSprite.transform.Find("Keyword").GetComponentInChildren<TextMesh>().text = card.keyword;
   		// Negative cost means placing the card pays money in, as with Franchisee and the bailout
   		// card.
   		if(card.cost < 0){
   			cardBackSprite.transform.Find("Card Cost").GetComponentInChildren<TextMesh>().color = new Color(0f,0.6f,0f); // dark green to contrast with white background...
   		}
   		cardBackSprite.transform.Find("Card Cost").GetComponentInChildren<TextMesh>().text = "$" + card.cost.ToString() + "m";
   		cardBackSprite.transform.Find("Card Income").GetComponentInChildren<TextMesh>().text = card.income.ToString() + "¤";
   		if(card.income >= 0){
   			cardBackSprite.transform.Find("Card Income").GetComponentInChildren<TextMesh>().color = new Color(0f,0.6f,0f);
   		}
   		else{
   			cardBackSprite.transform.Find("Card Income").GetComponentInChildren<TextMesh>().color = Color.red;
   		}
   		// ▼ for negative growth, ▲ for zero or positive.
   		cardBackSprite.transform.Find("Card Growth").GetComponentInChildren<TextMesh>().text = card.growth.ToString() + ((card.growth<0)?"▼":"▲");
   		if(card.growth >= 0){
   			cardBackSprite.transform.Find("Card Growth").GetComponentInChildren<TextMesh>().color = new Color(0f,0.6f,0f);
   		}
   		else{
   			cardBackSprite.transform.Find("Card Growth").GetComponentInChildren<TextMesh>().color = Color.red;
   		}







   		//configure collider
   		PolygonCollider2D spriteCol = cardPrefab.GetComponentInChildren<PolygonCollider2D>();
   		// Copies the child sprite's collider outline onto the root and removes the child's
   		// collider, so clicks hit the root, where PlaceHexButton lives.
   		cardPrefab.AddComponent<PolygonCollider2D>().points = spriteCol.points;
   		Destroy(spriteCol);

   		// make it clickable
   		cardPrefab.AddComponent<PlaceHexButton>().cardPrototype = card;

   		// set as inactive prototype
   		cardPrefab.SetActive(false);


   		// add to cardPrototype list for Deck
   		cardPrototypes.Add(name, card);
   	}

	/// <summary>
	/// Card-type symbols built into rule texts below.
	/// </summary>
	string SYM_MANU(){
		return HexCard.cardSymbols[(int)CardType.Manufacturing];		
	}
	string SYM_MARK(){
		return HexCard.cardSymbols[(int)CardType.Marketing];		
	}
	string SYM_SALES(){
		return HexCard.cardSymbols[(int)CardType.Sales];		
	}
	string SYM_ADMIN(){
		return HexCard.cardSymbols[(int)CardType.Administration];		
	}



   	
	/// <summary>
	/// Arguments are name, type, keyword, cost, income per turn, growth per turn, rule text and
	/// ability. Every ability runs once per turn from ProcessTurn for each placed copy of the card.
	/// </summary>
	void CreateCardPrototypes(){
		cardPrototypes = new Dictionary<string, HexCard>();
		CreateCard("Mine", CardType.Manufacturing, string.Empty, 8, 0, 0, "+1¤ per Adjacent\n" + SYM_MANU(), 
			(HexCard c)=>{CA_AdjacentType (c, CardType.Manufacturing, 1, 0); } 
		);
		CreateCard("Assembly Plant", CardType.Manufacturing, string.Empty, 3, 1, 0, string.Empty, NoAbility);
		CreateCard("Nuclear Reactor", CardType.Manufacturing, string.Empty, 20, 3, 0, "Spawn Waste Dump\n each turn", CA_SpawnWasteDump);
		// Toxic Waste makes three passes, so each adjacent Marketing, Sales or Administration card
		// costs 1 share value per turn.
		CreateCard("Toxic Waste", CardType.Manufacturing, "Chemical", 0, 1, 0, "-1▼ per\nAdjacent " + SYM_MARK() + SYM_SALES() + SYM_ADMIN(), 
			(HexCard c)=>{CA_AdjacentType (c, CardType.Marketing, 0, -1); CA_AdjacentType (c, CardType.Sales, 0, -1); CA_AdjacentType (c, CardType.Administration, 0, -1);}
		);
		CreateCard("Import Centre", CardType.Manufacturing, string.Empty, 12, 1, 0, "+1¤ per Adjacent\n" + SYM_SALES(),
			(HexCard c)=>{CA_AdjacentType (c, CardType.Sales, 1, 0);} 
		);
		CreateCard("Chemical Plant", CardType.Manufacturing, "Chemical", 12, 1, 0, "+1¤ per Adjacent\n[Chemical]",
			(HexCard c)=>{CA_AdjacentKeyword (c, "Chemical", 1, 0);} 
		);
		CreateCard("Pharmaceuticals", CardType.Manufacturing, "Chemical", 8, 1, 0, string.Empty, NoAbility);
		CreateCard("Cosmetics Co.", CardType.Manufacturing, "Chemical", 10, 1, 1, string.Empty, NoAbility);
		CreateCard("Sweat Shop", CardType.Manufacturing, "Offshore", 0, 1, -1, string.Empty, NoAbility);


		CreateCard("Social Media Presence", CardType.Marketing, "Internet", 5, -1, 2, string.Empty, NoAbility);
		CreateCard("Marketing Firm", CardType.Marketing, string.Empty, 8, -2, 3, string.Empty, NoAbility);
		CreateCard("Sports Arena", CardType.Marketing, string.Empty, 10, -3, 5, string.Empty, NoAbility);
		CreateCard("Viral Video", CardType.Marketing, "Internet", 10, 0, 0, "One-time increase\nStock by 10", 
			(HexCard c)=>{CA_OneTimeShareValue(c, 10);}
		);
		CreateCard("Meme Team", CardType.Marketing, "Internet", 3, 0, 1, "Incorrectly Using\nMemes since 2011", NoAbility);
		CreateCard("TV Station", CardType.Marketing, string.Empty, 18, -2, 4, "+3¤ per Adjacent\n[Celebrity Endorsement]",
			(HexCard c)=>{CA_AdjacentNamed (c, "Celebrity Endorsement", 3, 0);} 
		);
		CreateCard("Celebrity Endorsement", CardType.Marketing, string.Empty, 5, 0, 1, "+2¤ per Adjacent\n[Cosmetics Co.]",
			(HexCard c)=>{CA_AdjacentNamed (c, "Cosmetics Co.", 2, 0);} 
		);



		CreateCard("Strip Mall", CardType.Sales, string.Empty, 7, 1, 0, "+1¤ per Adjacent\n" + SYM_SALES(),
			(HexCard c)=>{CA_AdjacentType (c, CardType.Sales, 1, 0);} 
		);
		CreateCard("Department Store", CardType.Sales, string.Empty, 12, 3, 0, string.Empty, NoAbility);
		CreateCard("Mail-Order Service", CardType.Sales, string.Empty, 3, 1, 0, string.Empty, NoAbility);
		CreateCard("e-Commerce Site", CardType.Sales, "Internet", 10, 1, 1, "+1¤ per Adjacent\n[Internet]",
			(HexCard c)=>{CA_AdjacentKeyword (c, "Internet", 1, 0);} 
		);
		// Franchisee pays 5 when placed, and then loses 1 money per turn for each adjacent Sales
		// card.
		CreateCard("Franchisee", CardType.Sales, string.Empty, -5, 1, 0, "<color=#ff0000ff>-1¤</color> per Adjacent\n" + SYM_SALES(),
			(HexCard c)=>{CA_AdjacentType (c, CardType.Sales, -1, 0);} 
		);
		CreateCard("Overseas Expansion", CardType.Sales, "Offshore", 5, -1, 1, "+2¤ per Adjacent\n[Export Hub]",
			(HexCard c)=>{CA_AdjacentNamed (c, "Export Hub", 2, 0);} 
		);
		CreateCard("Hostile Takeover", CardType.Sales, string.Empty, 10, 1, 1, "+1¤ +1▲ for EACH other\nHostile Takeover",
			(HexCard c)=>{CA_EachOtherNamed (c, "Hostile Takeover", 1, 1);} 
		);
		CreateCard("Export Hub", CardType.Sales, string.Empty, 20, 1, 1, "+1¤ per Adjacent" + SYM_MANU(),
			(HexCard c)=>{CA_AdjacentType (c, CardType.Manufacturing, 1, 0);} 
		);

		CreateCard("Headquarters", CardType.Administration, "Office", 0, 1, 0, "Home, Sweet Home.", NoAbility);
		CreateCard("Human Resources", CardType.Administration, "Office", 5, -1, 0, "+1▲ for Adjacent\n" + SYM_ADMIN(),
			(HexCard c)=>{CA_AdjacentType (c, CardType.Administration, 0, 1);} 
		);
		CreateCard("Legal Team", CardType.Administration, "Office", 15, -2, 3, string.Empty, NoAbility);
		CreateCard("Executive Offices", CardType.Administration, "Office", 15, -3, 5, string.Empty, NoAbility);
		CreateCard("Corporate Retreat", CardType.Administration, string.Empty, 10, 0, 2, "+1▲ per Adjacent\n[Offshore]",
			(HexCard c)=>{CA_AdjacentKeyword (c, "Offshore", 0, 1);} 
		);
		// Tax Shelter adds 2 turns every turn, while ProcessTurn takes 1, so it gains a net 1 turn
		// per turn.
		CreateCard("Tax Shelter", CardType.Administration, "Offshore", 10, 0, 1, "Gain 2 Turns\nBefore Audit",
			(HexCard c)=>{CA_ChangeTurnsLeft (c, 2);} 
		);
		CreateCard("Patent Lawyer", CardType.Administration, "Office", 15, 0, 1, "+1▲ per Adjacent\n" + SYM_MANU(),
			(HexCard c)=>{CA_AdjacentType (c, CardType.Manufacturing, 0, 1);} 
		);
		CreateCard("IT Dept.", CardType.Administration, "Internet", 10, -1, 0, "+1¤ for EACH\n[Office]",
			(HexCard c)=>{CA_EachOtherKeyword (c, "Office", 1, 0);} 
		);
		// Raises playable cards to 3 on its first turn; later turns find the same count and change
		// nothing.
		CreateCard("Research Dept.", CardType.Administration, "Chemical", 15, -3, 2, "You have 3 cards\nto choose from.",
			(HexCard c)=>{CA_ChangeNumberPlaybleCards (c, 3);} 
		);
		CreateCard("Parking Lot", CardType.Administration, string.Empty, 3, 0, 0, "+1▲ per Adjacent\n[Office]",
			(HexCard c)=>{CA_AdjacentKeyword (c, "Office", 0, 1);} 
		);
		CreateCard("Finance Dept.", CardType.Administration, "Office", 25, 0, 0, "10% of Cash\nas ▲",
			(HexCard c)=>{CA_MoneyToSharePrice (c, 0.1f);} 
		);
		CreateCard("Support Callcenters", CardType.Administration, "Offshore", 5, 0, 0, "+1¤ per Adjacent\n[Offshore]",
			(HexCard c)=>{CA_AdjacentKeyword (c, "Offshore", 1, 0);} 
		);
		CreateCard("Quality Assurance", CardType.Administration, "Office", 10, 0, 0, "+1¤ per Adjacent\n" + SYM_MANU(),
			(HexCard c)=>{CA_AdjacentType (c, CardType.Manufacturing, 1, 0);} 
		);
		CreateCard("Employee Housing", CardType.Administration, string.Empty, 5, 1, 0, string.Empty, NoAbility);
		// Taken out of the dictionary in Start and kept in bailoutCard, so it is only placed
		// through PlaceBailout.
		CreateCard("Government Bailout!", CardType.Administration, string.Empty, -10, 0, -2, "Too big to Fail!", NoAbility);
		CreateCard("Bribe Senator", CardType.Administration, "Crime", 20, 0, 0, "Gain 4 Turns\nBefore Audit",
			(HexCard c)=>{CA_ChangeTurnsLeft (c, 4);} 
		);
		CreateCard("Dwarven Mug Factory", CardType.Administration, "Office", 5, 0, 0, "+1¤ per Adjacent \n" + SYM_SALES(),
			(HexCard c)=>{CA_AdjacentType (c, CardType.Sales, 1, 0);} 
		);




	}

	// --------- card ability delegates ---------
	public void NoAbility(HexCard card){

	}
	// adjacent pay/transfer $ based on their type - eg shops pay marketing
	void CA_AdjacentType (HexCard card, CardType neighbour_type, int income_mod, int growth_mod){
		// Applies the modifiers once per matching neighbour. Example: a Mine with three adjacent
		// Manufacturing cards gains 3 money per turn.
		foreach(HexCard neighbour in card.neighbours){
			if(neighbour!=null && neighbour.cardType == neighbour_type){
				// pay income to this company
				GameManager.current.ChangeMoney(card, income_mod, true);
				// alter this card's stock
				GameManager.current.ChangeShareValue(card, growth_mod);

			}
		}
	}
	// adjacent pay/transfer $ based on their keyword - eg internet
	void CA_AdjacentKeyword (HexCard card, string keyword, int income_mod, int growth_mod){
		foreach(HexCard neighbour in card.neighbours){
			if(neighbour!=null && neighbour.keyword == keyword){
				// pay income to this company
				GameManager.current.ChangeMoney(card, income_mod, true);
				// alter this card's stock
				GameManager.current.ChangeShareValue(card, growth_mod);

			}
		}
	}
	/// <summary>
	/// Counts matching cards anywhere on the board, not just neighbours, and leaves out the card
	/// itself. Example: IT Dept. with three Office cards in play gains 3 per turn.
	/// </summary>
	void CA_EachOtherKeyword(HexCard card, string keyword, int income_mod, int growth_mod){
		foreach(HexCard cip in cardsInPlay){
			if(cip != card && cip.keyword == keyword){
				// pay income to this company
				GameManager.current.ChangeMoney(card, income_mod, true);
				// alter this card's stock
				GameManager.current.ChangeShareValue(card, growth_mod);

			}
		}
	}
	void CA_EachOtherNamed(HexCard card, string cardName, int income_mod, int growth_mod){
		foreach(HexCard cip in cardsInPlay){
			if(cip != card && cip.cardName == cardName){
				// pay income to this company
				GameManager.current.ChangeMoney(card, income_mod, true);
				// alter this card's stock
				GameManager.current.ChangeShareValue(card, growth_mod);

			}
		}
	}
	void CA_AdjacentNamed(HexCard card, string cardName, int income_mod, int growth_mod){
		foreach(HexCard neighbour in card.neighbours){
			// Neighbour lists never hold nulls, since GetNeighbours drops them and PlaceCard adds
			// only the new card.
			if(neighbour!= card && neighbour.cardName == cardName){
				// pay income to this company
				GameManager.current.ChangeMoney(card, income_mod, true);
				// alter this card's stock
				GameManager.current.ChangeShareValue(card, growth_mod);

			}
		}
	}

	void CA_MoneyToSharePrice (HexCard card, float ratio){
		// Example: with 40 money and ratio 0.1, share value rises by 4 and money is left
		// unchanged.
		GameManager.current.ChangeShareValue (card, GameManager.current.money * ratio);
		
	}

	void CA_ChangeNumberPlaybleCards (HexCard card, int newAmount){
		if(newAmount> numberPlayableCards){
    		AddCardToQueue(); //statwise its immediate, but visually we want the 'new' card to be last and clickability after the turn ends (otherwise we could move it up immediately and it wouldnt look like it got granted right away)
		}
		else if(newAmount < numberPlayableCards){
     		// Shrinking drops the front queue card, so the queue stays one card longer than the
     		// playable count requires.
     		RemoveFromQueue(cardQueue[0].gameObject);
		}
		numberPlayableCards = newAmount;
	}

	/// <summary>
	/// Puts Toxic Waste on the first empty neighbour cell, checked in the same order as
	/// GetNeighbours. Nothing is placed when all six are occupied, and no cost is paid.
	/// </summary>
	void CA_SpawnWasteDump (HexCard card){
    	int x = card.x;
    	int y = card.y;
		int indent = y % 2;

		if(GetHexAt(x-1,y) == null){
   			PlaceCard(cardPrototypes["Toxic Waste"],x-1, y);
		}
		else if(GetHexAt(x+1,y) == null){
   			PlaceCard(cardPrototypes["Toxic Waste"],x+1, y);
		}
		else if(GetHexAt(x-1+indent,y+1) == null){
   			PlaceCard(cardPrototypes["Toxic Waste"],x-1+indent, y+1);
		}
		else if(GetHexAt(x+indent,y+1) == null){
   			PlaceCard(cardPrototypes["Toxic Waste"],x+indent, y+1);
		}
		else if(GetHexAt(x-1+indent,y-1) == null){
   			PlaceCard(cardPrototypes["Toxic Waste"],x-1+indent, y-1);
		}
		else if(GetHexAt(x+indent,y-1) == null){
   			PlaceCard(cardPrototypes["Toxic Waste"],x+indent, y-1);
		}
	}
	void CA_OneTimeShareValue(HexCard card, float amt){
		GameManager.current.ChangeShareValue(card, amt);
		// Only this placed copy loses its ability. Later copies get the ability again from the
		// template, so each Viral Video fires once.
		card.cardAbility = null; // applied once, on the card's first turn

	}
	void CA_ChangeTurnsLeft(HexCard card, int amt){
		GameManager.current.ChangeTurnsLeft(card, amt);
	}

}
