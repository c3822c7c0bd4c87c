/*
 * Plays the poker game launched as number 9 and checks dealing, holding, redrawing, payouts,
 * running out of credits and the trial limit. Cards sit in playCardSuit and playCardNumber at
 * indexes 1 to 5, and the hold flag for card i is enemies[i].counter1. The Hand property copies
 * the five (suit, rank) pairs into a zero-based array, so Hand[0] is card 1. PokerHandTests skips
 * play: it writes five cards into those arrays and calls pokerPay directly for each row of a
 * table.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using _ellaVio;
using Xunit;

namespace ellaVio.Tests
{
    [Collection("game")]
    public class PokerTests
    {
        readonly GameFixture fx;

        public PokerTests(GameFixture fx)
        {
            this.fx = fx;
            fx.ToSelect();
            fx.Launch(9);
            fx.Press("Start");
            Assert.Equal(101, fx.Get<int>("gameState"));
        }

        (int, int)[] Hand => fx.Read(() => Enumerable.Range(1, 5).Select(i => (fx.Value<int[]>("playCardSuit")[i], fx.Value<int[]>("playCardNumber")[i])).ToArray());

        [Fact]
        public void HandIsDealtHeldRedealtAndPaid()
        {
            // Before the first deal, player.counter1 reads 6, and dealing one hand takes lives to
            // 9.
            Assert.Equal(6, fx.Get<GameObject>("player").counter1);
            fx.Press("A");
            Assert.Equal(9, fx.Get<int>("lives"));
            (int, int)[] first = Hand;
            // The five dealt cards must all differ, with suits 1 to 4 and ranks 1 to 13.
            Assert.Equal(5, first.Distinct().Count());
            Assert.All(first, c => Assert.True(c.Item1 >= 1 && c.Item1 <= 4 && c.Item2 >= 1 && c.Item2 <= 13));

            // Cursor left from DEAL to card 5, HOLD; to card 2 through 4, 3, HOLD.
            fx.Press("DPadLeft");
            fx.Press("A");
            fx.Press("DPadLeft");
            fx.Press("DPadLeft");
            fx.Press("DPadLeft");
            fx.Press("A");
            // Holds are read from enemies[1..5].counter1, where {0,1,0,0,1} means cards 2 and 5
            // are held.
            Assert.Equal(new[] { 0, 1, 0, 0, 1 }, fx.Read(() => Enumerable.Range(1, 5).Select(i => fx.Value<GameObject[]>("enemies")[i].counter1).ToArray()));

            // The table: five cards, HOLD marks, DEAL button, cursor under card 2, credits.
            Assert.Equal(Color.White, fx.Pixel(300, 380));
            Assert.Equal(new Color(200, 170, 40), fx.Pixel(590, 520));
            Assert.Equal(new Color(250, 160, 200), fx.Pixel(424 + 64, 440));
            Assert.Equal(new Color(0, 70, 30), fx.Pixel(1100, 600));

            // Four steps right take the cursor from card 2 past cards 3, 4 and 5 to DEAL, and A
            // redraws.
            fx.Press("DPadRight");
            fx.Press("DPadRight");
            fx.Press("DPadRight");
            fx.Press("DPadRight");
            fx.Press("A");
            (int, int)[] second = Hand;
            // Held cards 2 and 5 (Hand[1] and Hand[4]) stay; each replaced card must be new, not
            // one dealt in the first hand.
            Assert.Equal(first[1], second[1]);
            Assert.Equal(first[4], second[4]);
            foreach (int i in new[] { 0, 2, 3 })
                Assert.DoesNotContain(second[i], first);
            Assert.Equal(5, second.Distinct().Count());

            string name = null;
            // pokerPay on the final hand gives the expected payout and name: lives must be 9 plus
            // that pay, and info must show the name, or No win when the pay is 0.
            int pay = fx.Read(() => fx.Game.pokerPay(out name));
            Assert.Equal(9 + pay, fx.Get<int>("lives"));
            string info = fx.Get<string>("info");
            Assert.Contains(pay > 0 ? name : "No win", info);
            Assert.Equal(1, fx.Get<int>("wave"));
        }

        [Fact]
        public void LastCreditLostEndsInGameOverThenTheTitle()
        {
            // With one credit, the first A deals and spends it.
            fx.Do(() => fx.Set("lives", 1));
            fx.Press("A");
            fx.Do(() =>
            {
                // A losing hand, all held, so the second deal keeps it.
                int[] suits = { 0, 1, 2, 3, 4, 1 };
                // Suits 1,2,3,4,1 with ranks 2,5,7,9,12 are the same cards as a NOTHING row in
                // PokerHandTests; index 0 is unused because cards run from 1 to 5.
                int[] ranks = { 0, 2, 5, 7, 9, 12 };
                for (int i = 1; i < 6; i++)
                {
                    fx.Value<int[]>("playCardSuit")[i] = suits[i];
                    fx.Value<int[]>("playCardNumber")[i] = ranks[i];
                    fx.Value<GameObject[]>("enemies")[i].counter1 = 1;
                }
            });
            fx.Press("A");
            // Both values come from one Read: the second A must leave state 102 with 0 credits,
            // and the title state 100 must follow within 210.
            Assert.Equal((102, 0), fx.Read(() => (fx.Value<int>("gameState"), fx.Value<int>("lives"))));
            Assert.Equal("OUT OF CREDITS", fx.Get<string>("info"));
            Assert.True(fx.Until(() => fx.Value<int>("gameState") == 100, 210));
        }

        [Fact]
        public void TrialSplashComesAfterTenHandsThenTheGameSelect()
        {
            // This relies on trial mode being on, which BoughtGamePlaysOnPastWaveTwenty sets back
            // in its finally block.
            Assert.True(Guide.IsTrialMode);
            // 100 credits keep ten hands from running out. Each of the first nine hands is a deal
            // and a redraw that stay in state 101; the first A of the tenth hand gives state 108,
            // and section 4 follows within 310.
            fx.Do(() => fx.Set("lives", 100));
            for (int hand = 1; hand < 10; hand++)
            {
                fx.Press("A");
                fx.Press("A");
                Assert.Equal(101, fx.Get<int>("gameState"));
            }
            fx.Press("A");
            Assert.Equal(108, fx.Get<int>("gameState"));
            Assert.True(fx.Until(() => fx.Value<int>("theSection") == 4, 310));
        }
    }

    [Collection("game")]
    public class PokerHandTests
    {
        readonly GameFixture fx;

        /// <summary>
        /// No ToSelect here: the cards are written straight into the arrays, whatever screen the
        /// game is on.
        /// </summary>
        public PokerHandTests(GameFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>
        /// Each row gives five "suit rank" cards with the expected pay and name. Rank 1 makes a
        /// straight both above 13 (10 to 1) and below 2 (1 to 5), while 11, 12, 13, 1, 2 pays
        /// nothing. A pair of 1s or 11s pays 1, but a pair of 10s pays 0.
        /// </summary>
        [Theory]
        [InlineData("1 10, 1 11, 1 12, 1 13, 1 1", 250, "ROYAL FLUSH")]
        [InlineData("3 5, 3 6, 3 7, 3 8, 3 9", 50, "STRAIGHT FLUSH")]
        [InlineData("1 9, 2 9, 3 9, 4 9, 1 2", 25, "FOUR OF A KIND")]
        [InlineData("1 4, 2 4, 3 4, 1 13, 2 13", 9, "FULL HOUSE")]
        [InlineData("2 2, 2 5, 2 9, 2 11, 2 13", 6, "FLUSH")]
        [InlineData("1 1, 2 2, 3 3, 4 4, 1 5", 4, "STRAIGHT")]
        [InlineData("1 10, 2 11, 3 12, 4 13, 1 1", 4, "STRAIGHT")]
        [InlineData("1 7, 2 7, 3 7, 1 2, 2 13", 3, "THREE OF A KIND")]
        [InlineData("1 3, 2 3, 3 8, 1 8, 2 13", 2, "TWO PAIR")]
        [InlineData("1 11, 2 11, 3 3, 4 6, 1 9", 1, "JACKS OR BETTER")]
        [InlineData("1 1, 2 1, 3 3, 4 6, 1 9", 1, "JACKS OR BETTER")]
        [InlineData("1 10, 2 10, 3 3, 4 6, 1 9", 0, "NOTHING")]
        [InlineData("1 2, 2 5, 3 7, 4 9, 1 12", 0, "NOTHING")]
        [InlineData("1 11, 2 12, 3 13, 4 1, 1 2", 0, "NOTHING")]
        public void HandPaysByTheTable(string cards, int pay, string hand)
        {
            string[] each = cards.Split(", ");
            string name = null;
            int paid = fx.Read(() =>
            {
                // Card i takes string i-1 because the arrays start at 1; all five cards are
                // written and pokerPay is called inside the same Read.
                for (int i = 1; i < 6; i++)
                {
                    string[] sr = each[i - 1].Split(' ');
                    fx.Value<int[]>("playCardSuit")[i] = int.Parse(sr[0]);
                    fx.Value<int[]>("playCardNumber")[i] = int.Parse(sr[1]);
                }
                return fx.Game.pokerPay(out name);
            });
            Assert.Equal(pay, paid);
            Assert.Equal(hand, name);
        }
    }
}
