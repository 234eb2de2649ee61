/*
 * Declares the player's input commands as an InControl PlayerActionSet. The constructor registers
 * one named PlayerAction per command and then joins movingLeft and movingRight into the single
 * moving axis. The string passed to CreatePlayerAction is how InControl names each action inside
 * the set, so renaming one changes that identity. No bindings are attached here; the constructor
 * only creates the actions.
 */
using InControl;

namespace Settings
{
    public class ControlActions : PlayerActionSet
    {
        public PlayerAction leftAlterPower;
        public PlayerAction leftMainPower;
        public PlayerAction leftPower;
        public PlayerAction menu;
        public OneAxisInputControl moving;
        public PlayerAction movingLeft;
        public PlayerAction movingRight;
        public PlayerAction rightAlterPower;
        public PlayerAction rightMainPower;
        public PlayerAction rightPower;
        public PlayerAction secondSpellFire;
        public PlayerAction showVisualNovelInterface;
        public PlayerAction skipVisualNovel;
        public PlayerAction slowMo;
        public PlayerAction soulFire;
        public PlayerAction switchGUI;
        public PlayerAction switchPause;
        public PlayerAction switchPowerToAlter;
        public PlayerAction switchPowerToMain;

        public ControlActions()

        {
            rightMainPower = CreatePlayerAction("rightMainPower");
            rightAlterPower = CreatePlayerAction("rightAlterPower");
            rightPower = CreatePlayerAction("rightPower");

            leftMainPower = CreatePlayerAction("leftMainPower");
            leftAlterPower = CreatePlayerAction("leftAlterPower");
            leftPower = CreatePlayerAction("leftPower");

            switchPowerToMain = CreatePlayerAction("switchPowerToMain");
            switchPowerToAlter = CreatePlayerAction("switchPowerToAlter");

            movingLeft = CreatePlayerAction("movingLeft");
            movingRight = CreatePlayerAction("movingRight");

            soulFire = CreatePlayerAction("soulFire");
            secondSpellFire = CreatePlayerAction("secondSpellFire");

            switchGUI = CreatePlayerAction("switchGUI");
            switchPause = CreatePlayerAction("switchPause");
            slowMo = CreatePlayerAction("slowMo");
            menu = CreatePlayerAction("menu");

            // The axis is built from the two actions created above, so it must come after them:
            // movingLeft is the negative side and movingRight the positive side, giving values
            // from -1 to 1.
            moving = CreateOneAxisPlayerAction(movingLeft, movingRight);
        }
    }
}
