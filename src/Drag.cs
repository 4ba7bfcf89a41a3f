/*
 * Lets the player drag an object with the mouse, keeping the grab point under the cursor, and
 * turns the drag into game steps chosen by the object's name. OnMouseDown stores the grab offset
 * and the start position in the shared GameManager. OnMouseDrag moves the object, fires listeners
 * and tests named drop rectangles. OnMouseUp either snaps the object back or, for Bowl2, ends the
 * pour. Entering a drop rectangle destroys this component and starts a named coroutine on the
 * Scene3 or Scene5 object, so the release code never runs for that drag.
 */
using UnityEngine;
using DG.Tweening;
using System;

/// <summary>
/// Unity sends the OnMouseDown, OnMouseDrag and OnMouseUp messages only to objects with a collider,
/// so a box collider is required alongside this component.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour
{
    private Vector3 screenPoint;
    /// <summary>
    /// World-space gap between the object and the cursor at press time, added back on every drag
    /// frame.
    /// </summary>
    private Vector3 offset;
    public event Action ActionDownEvent;
    public event Action ActionMoveEvent;
    public event Action ActionUpEvent;

    private void OnMouseDown()
    {
        // Example: an object at (2, 1) with the cursor mapped to (1.5, 1) gives an offset of (0.5,
        // 0). Dragging the cursor to (3, 1) then puts the object at (3.5, 1), so it never jumps to
        // the cursor.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        Cursor.visible = false;

        // Listeners run before Old_Pos is overwritten below, so they still see the previous drag's
        // start. Old_Pos is one shared slot in GameManager, so a press on any draggable object
        // replaces it.
        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }
        //点击时候存储初始化坐标
        GameManager.Instance.Old_Pos = gameObject.transform.position;
        // Bowl2 tips over 0.2 seconds and starts its powder sound and particles on press. During
        // the drag its height is pinned to 2.99 and its depth to 0, so it slides only sideways. On
        // release it turns back and stops both effects.
        if (gameObject.transform.name == "Bowl2")
        {
            gameObject.transform.DORotate(new Vector3(0, 0, 57.27f), 0.2f).SetEase(Ease.Linear) ;
            GameObject.Find("Powder_Sound").GetComponent<AudioSource>().Play();
            GameObject.Find("Particle_M").GetComponent<ParticleSystem>().Play();
        }
    }

    //鼠标拖动时候调用
    private void OnMouseDrag()
    {
        Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint) + offset;
        transform.position = currentPosition;
        // 调用拖拽回调函数
        if (ActionMoveEvent != null)
        {
            // Handlers run after the move, so they see the new position, but before the drop-zone
            // tests below.
            ActionMoveEvent();
        }
        // Each drop test uses strict bounds, so an object exactly on an edge does not count.
        // Entering the rectangle removes this component at once, which ends the drag and skips
        // OnMouseUp. The object stays where it was dropped instead of returning to Old_Pos, and
        // the named coroutine starts on the Scene3 object.
        if (gameObject.transform.name == "Jug")
        {
            if (gameObject.transform.position.x > -1.32f)
            {
                if (gameObject.transform.position.x < 1.26f)
                {
                    if (gameObject.transform.position.y > -0.96f)
                    {
                        if (gameObject.transform.position.y < 3.91f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene3").GetComponent<Scene3>().StartCoroutine("Rotate_Jug");
                        }
                    }
                }
            }
        }
        // Oil, Jug1 and Cbox share one rectangle, x from -1.18 to 1.12 and y from -0.73 to 3.76;
        // Jug uses a slightly larger one.
        if (gameObject.transform.name == "Oil")
        {
            if (gameObject.transform.position.x > -1.18f )
            {
                if (gameObject.transform.position.x < 1.12f)
                {
                    if (gameObject.transform.position.y > -0.73f)
                    {
                        if (gameObject.transform.position.y < 3.76f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene3").GetComponent<Scene3>().StartCoroutine("Rotate_Oil");
                        }
                    }
                }
            }
        }
        if (gameObject.transform.name == "Jug1")
        {
            if (gameObject.transform.position.x > -1.18f )
            {
                if (gameObject.transform.position.x < 1.12f)
                {
                    if (gameObject.transform.position.y > -0.73f)
                    {
                        if (gameObject.transform.position.y < 3.76f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene3").GetComponent<Scene3>().StartCoroutine("Rotate_Jug2");
                        }
                    }
                }
            }
        }
        if (gameObject.transform.name == "Cbox")
        {
            if (gameObject.transform.position.x > -1.18f )
            {
                if (gameObject.transform.position.x < 1.12f)
                {
                    if (gameObject.transform.position.y > -0.73f)
                    {
                        if (gameObject.transform.position.y < 3.76f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene3").GetComponent<Scene3>().StartCoroutine("Rotate_Cbox");
                        }
                    }
                }
            }
        }

        // 如果当前拖拽的物品是竹签
        if (gameObject.transform.name == "Blushon_Stick")
        { 
            // 当两个涂色的坐标小于范围时进入
            if(gameObject.transform.position.x > (- 2.17f))
            {
                if(gameObject.transform.position.x < 1f)
                {
                    if(gameObject.transform.position.y > (- 1.41f))
                    {
                        if (gameObject.transform.position.y < 1.86f)
                        {
                            // hasChanged is cleared after each step, so the next step needs the
                            // transform to be marked changed again by a later move of the object.
                            if (gameObject.transform.hasChanged == true)
                            {
                                gameObject.transform.hasChanged = false;

                                if (GameObject.Find("Blu1").GetComponent<SpriteRenderer>().color.a < 1f && !GameManager.Instance.Blu1)
                                {
                                    // Each step raises the alpha by 0.02 and forces the colour to
                                    // white. A sprite starting fully transparent needs about 50
                                    // steps to reach full opacity.
                                    GameObject.Find("Blu1").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, GameObject.Find("Blu1").GetComponent<SpriteRenderer>().color.a + 0.02f);

                                    //删除提示说明
                                    if (GameObject.Find("Blu1").GetComponent<SpriteRenderer>().color.a >= 1)
                                    {
                                        // Once the sprite is opaque, the hint is hidden and the
                                        // effects play. The Blu1 flag in GameManager then blocks
                                        // further steps, even if the alpha changes elsewhere.
                                        GameObject.Find("Ind1").SetActive(false);
                                        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
                                        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
                                        GameManager.Instance.Blu1 = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // 当两个涂色的坐标小于范围时进入
            if(gameObject.transform.position.x > 1.52f)
            {
                // This rectangle does not overlap the first one (x above 1.52 versus below 1), so
                // one drag frame tints at most one sprite.
                if(gameObject.transform.position.x < 3.17f)
                {
                    if(gameObject.transform.position.y > 1.21f)
                    {
                        if (gameObject.transform.position.y < 3.12f)
                        {
                            if (gameObject.transform.hasChanged == true)
                            {
                                gameObject.transform.hasChanged = false;

                                if (GameObject.Find("Blu2").GetComponent<SpriteRenderer>().color.a < 1f && !GameManager.Instance.Blu2)
                                {
                                    // Same fading rule as Blu1, with its own Blu2 flag.
                                    GameObject.Find("Blu2").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, GameObject.Find("Blu2").GetComponent<SpriteRenderer>().color.a + 0.02f);

                                    //删除提示说明
                                    if (GameObject.Find("Blu2").GetComponent<SpriteRenderer>().color.a >= 1)
                                    {
                                        GameObject.Find("Ind2").SetActive(false);
                                        GameObject.Find("Particle_1").GetComponent<ParticleSystem>().Play();
                                        GameObject.Find("Particle_S").GetComponent<AudioSource>().Play();
                                        GameManager.Instance.Blu2 = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
        }

        // 如果当前拖拽的物品是玩家的口红
        if (gameObject.transform.name == "LipC")
        {
            // 当拖拽口红的时候
            if(gameObject.transform.position.x > -1.9f)
            {
                if(gameObject.transform.position.x < 1.69f)
                {
                    if(gameObject.transform.position.y > 1.39f)
                    {
                        // The Move_Stick flag persists in GameManager, so the Scene5 coroutine is
                        // not started again while the flag stays true.
                        if (gameObject.transform.position.y < 3.98f && GameManager.Instance.Move_Stick == false)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene5").GetComponent<Scene5>().StartCoroutine("Move_Stick");
                            GameManager.Instance.Move_Stick = true;
                        }
                    }
                }
            }
        }
        
        // 如果拖拽的是Bowl2
        if(gameObject.transform.name == "Bowl2")
        {
            // 拖拽Bowl并不改变Y坐标
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, 2.99f, 0);
        }
    }

    private void OnMouseUp()
    {
        // Undoes the cursor hiding done in OnMouseDown.
        Cursor.visible = true;
        
        if (ActionUpEvent != null)
        {
            ActionUpEvent();

        }

        // 如果松开鼠标的是Bowl2物体
        if (gameObject.transform.name == "Bowl2")
        {
            // Bowl2 keeps its dragged position and only turns back upright. Every other object
            // returns to Old_Pos, so a release outside any drop rectangle undoes the drag.
            gameObject.transform.DORotate(new Vector3(0, 0, 0), 0.2f).SetEase(Ease.Linear);
            GameObject.Find("Particle_M").GetComponent<ParticleSystem>().Stop();
            GameObject.Find("Powder_Sound").GetComponent<AudioSource>().Stop();
        }
            
        else
        {
            // 如果松开手指时候没有发现匹配物
            // 那么拖拽的物品回复原状
            transform.position = GameManager.Instance.Old_Pos;
        }
    }

    // A drop zone destroys this component mid-drag, so OnMouseUp never comes: the cursor is shown here.
    private void OnDestroy()
    {
        Cursor.visible = true;
    }
}
