using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace _ellaVio
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Per-frame update for video poker. lives holds the credits and wave the phase: 1 waits
        /// for the bet and first deal, 2 shows the cards for holding and the second deal. The
        /// cursor player.counter1 is on card 1..5 or on DEAL (6); enemies[1..5].counter1 are the
        /// HOLD flags. The hand is playCardSuit/playCardNumber[1..5] (suits 1 club, 2 diamond,
        /// 3 heart, 4 spade; ranks 1 ace to 13 king) and card[suit, rank] marks what is dealt.
        /// </summary>
        public void updatePokerGame()
        {
            oldGp = nowGp;
            nowGp = GamePad.GetState(up1);
            if (nowGp.Buttons.Start == ButtonState.Pressed && oldGp.Buttons.Start == ButtonState.Released)
            {
                paused = true;
            }

            int move = 0;
            if (nowGp.DPad.Left == ButtonState.Pressed && oldGp.DPad.Left == ButtonState.Released ||
                nowGp.ThumbSticks.Left.X <= -0.3f && oldGp.ThumbSticks.Left.X > -0.3f)
            {
                move = -1;
            }
            if (nowGp.DPad.Right == ButtonState.Pressed && oldGp.DPad.Right == ButtonState.Released ||
                nowGp.ThumbSticks.Left.X >= 0.3f && oldGp.ThumbSticks.Left.X < 0.3f)
            {
                move = 1;
            }
            if (move != 0)
            {
                player.counter1 += move;
                if (player.counter1 < 1) { player.counter1 = 6; }
                if (player.counter1 > 6) { player.counter1 = 1; }
                PlaySFX(1);
            }

            if (nowGp.Buttons.A == ButtonState.Pressed && oldGp.Buttons.A == ButtonState.Released)
            {
                if (player.counter1 < 6 && wave == 2)
                {
                    enemies[player.counter1].counter1 = 1 - enemies[player.counter1].counter1;
                    PlaySFX(1);
                }
                else if (player.counter1 == 6 && wave == 1)
                {
                    // The bet: one credit for a new hand of five from a fresh deck.
                    lives--;
                    if (Guide.IsTrialMode)
                    {
                        trialCounter += 10;
                    }
                    System.Array.Clear(card);
                    for (int i = 1; i < 6; i++)
                    {
                        enemies[i].counter1 = 0;
                        dealPokerCard(i);
                    }
                    wave = 2;
                    info = "Select cards to HOLD, then press DEAL";
                    PlaySFX(0);
                }
                else if (player.counter1 == 6 && wave == 2)
                {
                    // The second deal replaces the cards not held; card[,] still marks the first
                    // five, so none of them comes back.
                    for (int i = 1; i < 6; i++)
                    {
                        if (enemies[i].counter1 == 0)
                        {
                            dealPokerCard(i);
                        }
                    }
                    string hand;
                    int pay = pokerPay(out hand);
                    lives += pay;
                    wave = 1;
                    if (pay > 0)
                    {
                        info = hand + "! You win " + pay + " credits. Press DEAL to play again";
                        PlaySFX(3);
                    }
                    else
                    {
                        info = "No win. Press DEAL to play a new hand!";
                        PlaySFX(2);
                    }
                    if (lives < 1)
                    {
                        info = "OUT OF CREDITS";
                        deathCounter = 200;
                        gameState = GameRunning.GS_GAMEOVER;
                    }
                }
            }
        }

        /// <summary>Deals hand position i a card not yet dealt from this deck.</summary>
        public void dealPokerCard(int i)
        {
            int suit;
            int rank;
            do
            {
                suit = random.Next(4) + 1;
                rank = random.Next(13) + 1;
            }
            while (card[suit, rank]);
            card[suit, rank] = true;
            playCardSuit[i] = suit;
            playCardNumber[i] = rank;
        }

        /// <summary>
        /// Credits won by the hand in positions 1..5 on a 1-credit bet (jacks or better), with
        /// the hand's name; the first line of the table that fits wins.
        /// </summary>
        public int pokerPay(out string hand)
        {
            int[] ofRank = new int[14];
            bool flush = true;
            int low = 14;
            int high = 0;
            for (int i = 1; i < 6; i++)
            {
                ofRank[playCardNumber[i]]++;
                if (playCardSuit[i] != playCardSuit[1]) { flush = false; }
                if (playCardNumber[i] < low) { low = playCardNumber[i]; }
                if (playCardNumber[i] > high) { high = playCardNumber[i]; }
            }
            int pairs = 0;
            int threes = 0;
            int fours = 0;
            bool highPair = false;
            for (int n = 1; n < 14; n++)
            {
                if (ofRank[n] == 2)
                {
                    pairs++;
                    if (n == 1 || n >= 11) { highPair = true; }
                }
                if (ofRank[n] == 3) { threes++; }
                if (ofRank[n] == 4) { fours++; }
            }
            bool distinct = pairs == 0 && threes == 0 && fours == 0;
            // Ace high: 10, J, Q, K, A.
            bool aceHigh = distinct && ofRank[1] == 1 && ofRank[10] == 1 && ofRank[11] == 1 && ofRank[12] == 1 && ofRank[13] == 1;
            bool straight = distinct && (high - low == 4 || aceHigh);

            if (straight && flush && aceHigh) { hand = "ROYAL FLUSH"; return 250; }
            if (straight && flush) { hand = "STRAIGHT FLUSH"; return 50; }
            if (fours == 1) { hand = "FOUR OF A KIND"; return 25; }
            if (threes == 1 && pairs == 1) { hand = "FULL HOUSE"; return 9; }
            if (flush) { hand = "FLUSH"; return 6; }
            if (straight) { hand = "STRAIGHT"; return 4; }
            if (threes == 1) { hand = "THREE OF A KIND"; return 3; }
            if (pairs == 2) { hand = "TWO PAIR"; return 2; }
            if (highPair) { hand = "JACKS OR BETTER"; return 1; }
            hand = "NOTHING";
            return 0;
        }

        static readonly string[] rankName = { "", "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };

        /// <summary>
        /// The table, five cards with their suit and rank (red for diamonds and hearts), HOLD
        /// under held cards, the DEAL button, the cursor, the credits and the info line.
        /// </summary>
        public void drawPokerGame()
        {
            drawTiles(Vector2.Zero, tile);
            for (int i = 1; i < 6; i++)
            {
                Vector2 at = new Vector2(272 + (i - 1) * 152, 200);
                spriteBatch.Draw(extraTex1, at, Color.White);
                int suit = playCardSuit[i];
                if (suit > 0)
                {
                    Color ink = Color.Black;
                    if (suit == 2 || suit == 3)
                    {
                        ink = Color.Red;
                    }
                    spriteBatch.DrawString(bigFont, rankName[playCardNumber[i]], at + new Vector2(10, 6), ink);
                    spriteBatch.Draw(enemies[suit].sprite, at + new Vector2(48, 100), Color.White);
                }
                if (wave == 2 && enemies[i].counter1 == 1)
                {
                    CentreText(font, "HOLD", 400, at.X + 64, Color.White);
                }
                if (player.counter1 == i)
                {
                    spriteBatch.Draw(extraTex3, at + new Vector2(48, 228), Color.White);
                }
            }
            spriteBatch.Draw(extraTex2, new Vector2(576, 480), Color.White);
            CentreText(font, "DEAL", 492, 640, Color.Black);
            if (player.counter1 == 6)
            {
                spriteBatch.Draw(extraTex3, new Vector2(536, 488), Color.White);
            }
            spriteBatch.DrawString(bigFont, "CREDITS: " + lives, new Vector2(140, 90), Color.White);
            CentreText(font, info, 580, 640, Color.White);
        }
    }
}
