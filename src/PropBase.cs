/*
 * Prop items collect their collider nodes at Init and give every BaseCollider under them the prop
 * type and typeData, then hide the head collider. Each step they drive the animation. When
 * hit-away invincibility is set and the reference position is within HitAwayDis, a bit in state
 * swaps the normal collider for the head collider.
 */
using UnityEngine;

//====================== PropBase ======================
public class PropBase : ItemBase {

    public override void Init()
    {
        base.Init();
        {
            System.Collections.Generic.List<Transform> listTF = new System.Collections.Generic.List<Transform>();
            // Missing nodes are skipped. Found ones are activated, and the head node is hidden
            // again after initialisation.
            AddTransform(ref listTF, ColliderNode);
            AddTransform(ref listTF, ColliderHeadNode);
            AddTransform(ref listTF, ColliderPoleNode);
            AddTransform(ref listTF, ColliderReversePoleNode);
            AddTransform(ref listTF, ColliderThirdStatePoleNode);
            InitBaseCollider(listTF, type, typeData);
		}
        SetColliderTransform(ColliderHeadNode, false);
    }

    protected override void UpdateState(float deltaTime, Vector3 pos, int state, int section)
    {
        base.UpdateState(deltaTime, pos, state, section);
        aniBase.UpdateBehaviour(deltaTime, pos, state, section);
        
        if (HitAwayInvincible && V3DISTANCE < HitAwayDis)
        {
	        // Bit 2 of state selects the swap. For example, state 5 (binary 101) has it set, while
	        // state 3 does not.
	        if (((state >> 2) & 1) == 1)
	        {
	        	// HitAwayState makes each swap happen once, rather than on every step.
	        	if (!HitAwayState)
	        	{
	        		HitAwayState = true;
	        		SetColliderTransform(ColliderNode, false);
	        		SetColliderTransform(ColliderHeadNode, true);
	        	}
	        }
	        else
	        {
	        	if (HitAwayState)
	        	{
	        		HitAwayState = false;
	        		SetColliderTransform(ColliderNode, true);
	        		SetColliderTransform(ColliderHeadNode, false);
	        	}
	
	        }
        }
    }
}
