/*
 * Holds game state shared by Drag and other scripts as one lazily created object. It is a plain
 * class rather than a component, so its fields survive scene loads.
 */
using DG.Tweening;
using UnityEngine;

public class GameManager
{
    private static GameManager instance;
    public bool check;
    
    public Vector3 Old_Pos;
    public int Count;
    // 选取我的颜色
    public int MyColor = 8;
    // 选取Select_One盘颜色
    public int Slect_One = 3;
    
    public bool Lips_Colored;
    public bool Create_One;

    public bool Blu1;
    public bool Blu2;
    public bool LipsFilled;
    public bool Move_Stick;

    private GameManager()
    { 
        
    }
    public static GameManager Instance
    {
        get
        {
            if(instance == null)
            {//第一次访问
                // Created on first access; the private constructor blocks any other instance.
                instance = new GameManager();
            }
            return instance;
        }
        
    }
    
}
