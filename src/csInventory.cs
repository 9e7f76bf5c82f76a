using UnityEngine;

public class csInventory : MonoBehaviour {
	static csInventory inst;
	public static csInventory Inst{
		get{
			return inst;
		}
	}
	public UILabel explainLabel;

	void Awake(){
		inst = this;
	}
	public void InitInventory(){
	}
	public void UpgradeCostUpdate(int lvl){
	}
	public void ShowItemInTheInventory(){
	}
	public int GetEquipmentLevel(){
		return 0;
	}
}
