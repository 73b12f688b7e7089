/*
 * One grid cell. Fill parents a chip or obstacle to the cell, records the state, sets the sorting
 * order from the row and adopts the particle system from the new object. FlagToClear marks the
 * cell once with a delay. A Clear coroutine then either starts a chip's destroy animation or
 * damages an obstacle by one and empties the cell at zero health, adds 1 to the score and resets
 * the flag. The list overload also removes the node from the given flagged list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Node : MonoBehaviour {

    public NodeState state;
    public int x;
    public int y;
    public GameObject chip;
    public float delay;
    private ParticleSystem particleSys;

	/// <summary>
	/// The state changes only when the object has a Chip or Obstacle component.
	/// </summary>
	public void Fill(GameObject chip){
        if (chip.GetComponent<Chip>())
        {
            state = NodeState.chip;
        }
        else if (chip.GetComponent<Obstacle>())
        {
            state = NodeState.obstacle;
        }
		this.chip = chip;
		chip.transform.SetParent(transform,true);
		chip.transform.localPosition  = Vector3.zero;
        try
        {
            // Lower rows draw on top: y 0 gives order 11 and y 9 gives order 2. If the object has
            // no Renderer, the catch applies the same order to its first child's renderer.
            chip.GetComponent<Renderer>().sortingOrder = 11 - y;
        }
        catch
        {
            chip.transform.GetChild(0).GetComponent<Renderer>().sortingOrder = 11 - y;
        }

        // The previous particle system is destroyed before the new object's system takes its
        // place.
        if (particleSys != null)
        {
            Destroy(particleSys.gameObject);
        }


        particleSys = chip.transform.GetComponentInChildren<ParticleSystem>();
       
            // Moving the particle system to the cell keeps it alive when the chip object is
            // destroyed.
            particleSys.transform.SetParent(transform);

    }

    public bool HasFlag{ get;set; }

    public void FlagToClear(float delay)
    {
        // A node that is already flagged keeps the delay from its first flag call.
        if(HasFlag){
            return;
        }
        HasFlag = true;       
        this.delay = delay;
    }

    public IEnumerator Clear()
    {
        if (chip.GetComponent<Chip>())
        {
            chip.GetComponent<Chip>().StartDestroyAnimation(delay);
            state = NodeState.empty;
        }
        else if (chip.GetComponent<Obstacle>())
        {
            particleSys.Emit(25);
            chip.GetComponent<Obstacle>().TakeDamage(1);
            // An obstacle with health left stays in the cell and keeps its obstacle state.
            if(chip.GetComponent<Obstacle>().health == 0)
            {
                Destroy(chip);
                state = NodeState.empty;
            }
        }
		// One point is added for each clearing, even when an obstacle survives the hit.
		Events.AddToScore (1);
        HasFlag = false;
        delay = 0;
        yield break;
    }

    public IEnumerator Clear(List<Node> flaggedNodes)
    {
		if (chip.GetComponent<Chip>())
        {
            chip.GetComponent<Chip>().StartDestroyAnimation(delay);
            state = NodeState.empty;
        }
        else if (chip.GetComponent<Obstacle>())
        {
            particleSys.Emit(25);
            chip.GetComponent<Obstacle>().TakeDamage(1);
            if(chip.GetComponent<Obstacle>().health == 0)
            {
                Destroy(chip);
                state = NodeState.empty;
            }
        }
        Events.AddToScore(1);

        HasFlag = false;
        delay = 0;

        // The node removes itself, so the caller's list shrinks as nodes finish clearing.
        flaggedNodes.Remove(this);
        yield break;
    }
}
