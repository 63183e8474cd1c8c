using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// The pet: the welcome mail carries it, the lobby equips it (KUser.CheckEquipPet), it stands in town, follows the
// champion onto a floor and picks up what lies beyond the champion's reach.
public class PetTests
{
    static KActorManager Actors { get { return KMonoSingletonGeneratable<KActorManager>.Instance; } }
    static KChampion Champ { get { return Actors.Chamion; } }
    static KUser User { get { return KMonoSingletonGeneratable<KMy>.Instance.User; } }
    static eSCENE_TYPE Scene { get { return KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType(); } }

    static void EnterFloor(Session session, bool firstVisit)
    {
        session.Click("btn_battle");
        session.Click("btn_enter");
        // Both the scene and its game window must be up before the help or the floor state is
        // checked.
        Assert.True(session.RunUntil(() => Scene == eSCENE_TYPE.GAME && KMonoSingletonGeneratable<KGUI>.Instance.GameWindow != null, 30f), "no floor; screen:\n" + session.Screen);
        if (firstVisit)
        {
            session.WaitFor("root help");     // the first visit's help
            session.Click("btn_close");
        }
        Assert.True(session.RunUntil(() => KMonoSingletonGeneratable<KGameManager>.Instance.CurrentState == eGAME_STATE.FLOOR_PLAY, 30f), "the floor never started; screen:\n" + session.Screen);
    }

    static float Distance(Component a, Component b)
    {
        return Vector3.Distance(a.transform.position, b.transform.position);
    }

    [Fact]
    public void PetFromMailIsEquippedInTownFollowsOntoFloorAndPicksUpBeyondChampionsReach()
    {
        using (var session = new Session())
        {
            session.Login("hero");
            session.Click("btn_mail");
            session.WaitFor("환영합니다");
            Assert.Contains(KMonoSingletonGeneratable<KMailManager>.Instance.Mails, m => m.m_mercenarys.Any(p => p.m_unitIndex == Account.Pet));
            session.Click("cell_mail(Clone)/btn");
            Assert.True(session.RunUntil(() => User.m_pets.Count == 1 && !session.Shows("환영합니다"), 10f), session.Screen);
            Assert.Null(User.GetEquipPet());        // owned, not equipped until the lobby is entered again
            session.Click("btn_close");

            EnterFloor(session, true);
            // No pet follows onto this first floor, since it is not yet equipped.
            Assert.Empty(Actors.m_mercenarys);
            // the portal home once no monster is left to break the cast with a hit
            Assert.True(session.RunUntil(() =>
            {
                // Clicks only while the champion can act and is not already returning, so the
                // portal is not cast again every frame.
                if (Scene == eSCENE_TYPE.GAME && Champ != null && Champ.CurrentState != eUNIT_STATE.RETURN && Champ.IsPossibleControl() && Actors.IsAllDieEnemy())
                    UIScreen.Click("btn_portal");
                return Scene == eSCENE_TYPE.LOBBY && Actors.m_mercenarys.Count == 1;
            }, 60f), "no pet in town; screen:\n" + session.Screen);
            // One second lets the pet settle at its town spot.
            session.Run(1f);
            KPet pet = Assert.IsType<KPet>(Actors.m_mercenarys[0]);
            Assert.Equal(Account.Pet, pet.Index);
            // The pet stands at the map's pet spot 1, matching equip slot 1.
            Assert.True(Vector3.Distance(KMonoSingletonGeneratable<KMapManager>.Instance.GetPetTransform(1).position, pet.TM.position) < 0.1f);
            Assert.Equal(1, User.GetEquipPet().m_equipSlot);
            lock (session.Server.Account)
                Assert.Equal(1, session.Server.Account.Mercenaries.Single().m_equipSlot);

            EnterFloor(session, false);
            pet = Assert.IsType<KPet>(Actors.m_mercenarys.Single());
            Vector3 gate = Champ.TM.position;
            // the champion fights its way on; the pet keeps up with it
            Assert.True(session.RunUntil(() => Vector3.Distance(gate, Champ.TM.position) > Champ.Ablility.m_pickupDistance + 5f, 60f));
            Assert.True(session.RunUntil(() => Distance(pet, Champ) < 4f, 10f));

            // an item at the gate, out of the champion's reach: the pet runs back for it
            KMonoSingletonGeneratable<KItemGenerator>.Instance.ItemDrop(gate, 1, eITEM_CLASS.NORMAL);
            KDropItem drop = Actors.m_dropItems.Last();
            // -1 means not yet recorded.
            float champAtPickup = -1f, petAtPickup = -1f;
            Assert.True(session.RunUntil(() =>
            {
                if (!drop.IsPossiblePickup && petAtPickup < 0f)     // the frame it is called to a unit
                {
                    champAtPickup = Distance(Champ, drop);
                    petAtPickup = Distance(pet, drop);
                }
                return drop.IsRemove();
            }, 30f));
            Assert.True(champAtPickup > Champ.Ablility.m_pickupDistance, "champion " + champAtPickup);
            // The pet, not the champion, was at the drop when it was picked up.
            Assert.True(petAtPickup <= 2f, "pet " + petAtPickup);
            Assert.Contains(drop.Item, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory);     // into the bag

            // another item beyond the pet; the bag fills while the pet runs for it: it gives the item up and follows the champion
            KMonoSingletonGeneratable<KItemGenerator>.Instance.ItemDrop(gate + new Vector3(5f, 0f, 0f), 1, eITEM_CLASS.NORMAL);
            KDropItem drop2 = Actors.m_dropItems.Last();
            Assert.True(session.RunUntil(() => pet.CurrentState == eUNIT_STATE.TRACE && pet.TagetActor == drop2, 10f));
            KChampionInfo info = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
            // Fills the bag until it takes no more.
            while (info.IsPossiblePickupItem())
                info.AddBag(KMonoSingletonGeneratable<KItemGenerator>.Instance.AcquireItem(1, eITEM_CLASS.NORMAL));
            // A full bag makes the pet give up the chase within 3 seconds.
            Assert.True(session.RunUntil(() => pet.CurrentState == eUNIT_STATE.FOLLOW, 3f), pet.CurrentState.ToString());
            Assert.Empty(EngineLoop.Errors);
        }
    }
}
