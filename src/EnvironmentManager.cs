using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class EnvironmentManager : MonoBehaviour
{
    Transform t;
    const float MAX_DIST = 30;
    List<EntityDisabler> entities;
    List<EntityDisabler> remove;

    public void Init()
    {
        t = Player.Instance.transform;
        entities = new List<EntityDisabler>();
        remove = new List<EntityDisabler>();
        // Only direct children with an EntityDisabler are tracked; children added later are not.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).TryGetComponent(out EntityDisabler d))
                entities.Add(d);
        }
        StartCoroutine(Check());
    }
    IEnumerator Check()
    {
        float cycletime = .5f;
        int entitycount = entities.Count;
        // Spreads one pass over about 0.5 s: with 9 entities each check waits 0.05 s, and the +1
        // avoids dividing by zero.
        float timeperiteration = cycletime / (entitycount + 1);

        void Recount()
        {
            entitycount = entities.Count;
            timeperiteration = cycletime / (entitycount + 1);
        }

        while (true)
        {
            //cant collect the number of entities in the list in the middle of checking debug because entities can be destroyed and removed from the list
            //in basic terms, the foreach loop breaks if the list changes from when it was started (i think)
            //soooo we gotta have it so whenever we need to change the list, we save that change until after the loop is done
            //also yes i know using remove with Entity is bad and slow but at least its simple :(
            foreach (EntityDisabler i in entities)
            {
                if (i == null)
                {
                    remove.Add(i);
                    continue;
                }
                float dis = Vector2.Distance(i.position, t.position);
                if (dis > MAX_DIST)
                    i.Set(false);
                else
                    i.Set(true);

                // Yielding inside foreach means the list must not change mid-pass, so removals are
                // queued in remove.
                yield return new WaitForSecondsRealtime(timeperiteration);
            }
            remove.ForEach(x => entities.Remove(x));
            if (remove.Count != 0)
                Recount();
            remove.Clear();
            // With no entities the loop would never yield, so it waits here to avoid freezing.
            if (entities.Count == 0)
                yield return new WaitForSecondsRealtime(timeperiteration);
        }
    }
}
