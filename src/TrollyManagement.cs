using UnityEngine;


/// <summary>
/// Holds fixed per-level tables and has no methods. Most of them have twenty entries, one per
/// level. levelTimer and extraTime have one row per vehicle and twenty columns. levelPath,
/// levelAnimalType, animalwaypoints and propsPosition have twenty rows of varying length. AiAnimal
/// and levelCoinTarget each hold a single row of thirteen values.
/// </summary>
public class TrollyManagement : MonoBehaviour {
	
	 
	/// <summary>
	/// Three rows, each holding one offset vector.
	/// </summary>
	public Vector3[][] arrowDistance = new Vector3[][]{
			new Vector3[] {new Vector3(0, 1.7f, -0.6f)},
			new Vector3[] {new Vector3(0, 1.62f, -0.6f)},
			new Vector3[] {new Vector3(0, 1.62f, -0.6f)}, 

	};			
    /// <summary>
    /// Each number from 1 to 20 appears exactly once. For example, index 1 holds 3 and index 7
    /// holds 14.
    /// </summary>
    public int[] levelToLoad = { 

        1,3,6,4,5,2,//6
        8,14,7,10,12,11,//12
        18,9,15,16,17,13,//18
        19,20
    };

    public int[][] propsPosition = {
		new int[]{0},
			new int[]{1},
			new int[]{2},
			new int[]{3},
			new int[]{4},
			new int[]{5},
			new int[]{6},
			new int[]{7},
			new int[]{8},
			new int[]{9},
			new int[]{10},
			new int[]{11},
			new int[]{12},
			new int[]{13},
			new int[]{14},
			new int[]{15},
			new int[]{16},
			new int[]{17},
			new int[]{18},
			new int[]{19},
	};

    /// <summary>
    /// Holds the same thirteen values as levelCoinTarget.
    /// </summary>
    public int[][] AiAnimal = {

            new int[]{ 34,58,70,58,41,
                       60,125,120,125,173,
                       166,166,204
            }
    };
    public int[][] levelCoinTarget = {
          new int[]{ 34,58,70,58,41,
                     60,125,120,125,173,
                     166,166,204
          }
    };
    
    /// <summary>
    /// Rows grow from two entries for the first five levels to six for the last two.
    /// </summary>
    public int[][] levelPath = { 
		new int[] { 0, 1 },
        new int[] { 2, 3 },
        new int[] { 4, 5 },
        new int[] { 6, 7 },
        new int[] { 8, 9 },//5
	    new int[] { 10, 11, 12 },
	    new int[] { 13, 14, 15 },
		new int[] { 16, 17, 18 },
		new int[] { 19, 20, 21 },
		new int[] { 1, 22, 16 },  //10
		new int[] { 3, 9, 24, 1 },
		new int[] { 6, 3, 20, 17 }, 
		new int[] { 23, 10, 26, 21 }, 
		new int[] { 23, 2, 3, 20 },
		new int[] { 18, 17, 13, 11 }, //15
		new int[] { 16, 23, 19, 24, 18 }, 
		new int[] { 3, 12, 21, 1, 13, },
		new int[] { 24, 9, 10, 8, 11 },
		new int[] { 5, 10, 23, 2, 12, 3 },
		new int[] { 17, 14, 25, 7, 23, 10,}, //20

		
		
	};



	
	/// <summary>
	/// The first value of each row is its row number, from 1 to 20, followed by one to five further
	/// values.
	/// </summary>
	public int[][] levelAnimalType = { 
		
		new int[] {1, 0},
        new int[] {2, 1},
        new int[] {3, 2},
        new int[] {4, 3},
        new int[] {5, 4},
       
       
   	
		new int[] {6, 5, 6},
        new int[] {7, 0, 6},
        new int[] {8, 1, 5},
        new int[] {9, 2, 4},
		new int[] {10, 3, 6, 1},
		new int[] {11, 1, 2, 4, 3},
		new int[] {12, 3, 2, 4, 0},
		new int[] {13, 0, 1, 2, 4},
		new int[] {14, 0, 2, 1, 3},
		new int[] {15, 4, 2, 3, 1},
		new int[] {16, 0, 3, 1, 2},
		new int[] {17, 4, 5, 1, 0},
		new int[] {18, 0, 2, 1, 3},
		new int[] {19, 1, 4, 0, 2, 3},
		new int[] {20, 0, 1, 3, 5, 4,}, 
		
		 
	};
	
	/// <summary>
	/// As in levelAnimalType, the first value of each row is its row number, from 1 to 20, followed
	/// by one to six further values.
	/// </summary>
	public int[][] animalwaypoints = {
		
		new int[] {1,1},
		new int[] {2,2},
		new int[] {3,3},
		new int[] {4,4},
		new int[] {5,5},
		new int[] {6,6,7},
		new int[] {7,1,3},
		new int[] {8,6,10},
		new int[] {9,11,12},
		new int[] {10,13,12},
		new int[] {11,2,9,1,8},
		new int[] {12,2,2,6,4},
		new int[] {13,3,7,7,8},
		new int[] {14,2,2,11},
		new int[] {15,6,2,5,4},
		new int[] {16,0,5,5,6},
		new int[] {17,2,7,1,6},
		new int[] {18,5,2,1,6},
		new int[] {19,2,1,2,5,2,1},
		new int[] {20,1,1,1,5,8}

		};
	
	/// <summary>
	/// Three identical rows, so the vehicle does not change the timer. For example, column 6 gives
	/// 60 in every row.
	/// </summary>
	public int[,] levelTimer = new int[,]{ 
		   {15  , 15  , 15  , 25   ,25  , 35  , 60  , 40  , 35  , 45    ,50   , 65  ,55 , 45 ,35, 55  , 90  , 65  , 55  , 80  }, 
 		   { 15 , 15  , 15  , 25   ,25  , 35  , 60  , 40  , 35  , 45    ,50   , 65  ,55 , 45 ,35, 55  , 90  , 65  , 55  , 80  }, 
		   { 15 , 15  , 15  , 25   ,25  , 35  , 60  , 40  , 35  , 45    ,50   , 65  ,55 , 45 ,35, 55  , 90  , 65  , 55  , 80  }, 
	};

	/// <summary>
	/// Every one of the sixty entries is 5.
	/// </summary>
	public int[,] extraTime = new int[,]{ 
		{5,5,5,5,5, 5,5,5,5,5, 5,5,5,5,5, 5,5,5,5,5}, 
		{5,5,5,5,5, 5,5,5,5,5, 5,5,5,5,5, 5,5,5,5,5}, 
		{5,5,5,5,5, 5,5,5,5,5, 5,5,5,5,5, 5,5,5,5,5}, 
		
		
 	};
}
