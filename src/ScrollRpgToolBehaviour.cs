using UnityEngine;

/// <summary>
/// The tile map of the stage being played: tiles of one unit, columns along x centred on 0, rows
/// along z centred on 0. A tile that is not 0 is an obstacle.
/// </summary>
public class ScrollRpgToolBehaviour : MonoBehaviour {
	
	public static ScrollRpgToolBehaviour instance;
	
	public ScrollRpgGrid grid=new ScrollRpgGrid();
	
	public byte[,] tiles;
	
	void Awake(){
		instance=this;
	}
	
	/// <summary>
	/// False for a position outside the map.
	/// </summary>
	public bool worldPositionToRowCol(Vector3 pos,out int row,out int col){
		col=(int)System.Math.Floor(pos.x+grid.col/2f);
		row=(int)System.Math.Floor(pos.z+grid.row/2f);
		return col>=0 && col<grid.col && row>=0 && row<grid.row;
	}
	
	public bool isObstalce(int row,int col){
		return tiles[row,col]!=0;
	}
	
	public float getTotalWidth(){
		return grid.col;
	}
}
