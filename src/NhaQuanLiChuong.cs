/*
 * Shortly after starting, reads the sibling HouseKho level and unlocks the first nbUn[level] coops
 * in chuong.
 */
using UnityEngine;

public class NhaQuanLiChuong : MonoBehaviour {

	public GameObject[] chuong;
	private int cap;
	private HouseKho mKhoHouse;
	public int[] nbUn;
	void Start () {
		Invoke("Unclock",0.1f);
	
	}
	
	public void Unclock()
	{
		mKhoHouse=GetComponent<HouseKho>();
		cap=mKhoHouse.cap;
		if(mKhoHouse.cap==3){
			cap=2;
		}
		for(int i=0;i<chuong.Length;i++)
		{
			// Level 0 unlocks nothing, and level 3 reuses level 2's count.
			if(i<nbUn[cap] && cap!=0)
			{
				chuong [i].GetComponent<ClickSelectCoop> ().checkkhoa = true;
			}

		}
	}
}
