/*
 * Checks the settings window as it opens from the shipped configuration, then checks that choices
 * made on the fourth tab survive a save followed by a restart. Each test opens a fresh Ui, which
 * resets the product files. ui.Start then reopens the window, so the values read back come from
 * what was saved and not from controls still on screen.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ScenseBase.Tests
{
    //启动与基础设置
    public class BasicTests
    {
        /// <summary>
        /// Index-aligned with FontButtons and FontSizes. Entry i names the text box "textBox" +
        /// Fonts[i], so "TextLineFont" is read from textBoxTextLineFont, next to the button that
        /// opens its font dialog and the box holding its size.
        /// </summary>
        static readonly string[] Fonts = { "TextLineFont", "TextAreaFont", "TexthousesFont", "TextRoomareaFont", "TextRoomFont" };
        static readonly string[] FontButtons = { "buttontextlinefont", "buttontextareafont", "buttontexthousefont", "buttontextroomareafont", "buttontextroomfont" };
        static readonly string[] FontSizes = { "textBoxtextlinefontsize", "textBoxtextareafontsize", "textBoxtexthousefontsize", "textBoxtextroomareafontsize", "textBoxtextroomfontsize" };

        [Fact]
        public void StartsWithFourTabsFilledFromShippedSettings()
        {
            using (Ui ui = new Ui())
            {
                Assert.Equal("绘图系统设置客户端", ui.form.Text);
                Assert.Equal(new[] { "设置家具", "门窗设置", "设置样式", "基础设置" },
                    ui.Get<TabControl>("tabControlSystemSet").TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal(new[] { "默认样式" }, Ui.Texts(ui.Get<TreeView>("treeViewstyle").Nodes));
                ui.Tab(3);
                Assert.Equal(new[] { "1", "100", "1", "2", "2800", "http://localhost/", "ftp://localhost/", "admin", "admin", "20000", "20000", "1" },
                    new[] { "textBoxgridlinewith", "textBoxGridUint", "textBoxlinehousewidth", "textBoxoutlinehousewidth", "textBoxfloorheigth", "textBoxUrl", "textBoxFtp",
                        "textBoxusername", "textBoxpassword", "textBoxScenseSizewidth", "textBoxScenseSizeheight", "textBoxscale" }.Select(ui.Text));
                // Built through Font, so the expected text is the family name the platform
                // resolves for that name, not the literal.
                Assert.Equal(new Font("宋体", 9).Name, ui.Text("textBoxTextLineFont"));
                Assert.Equal(new[] { "9", "9", "12", "9", "10" }, FontSizes.Select(ui.Text));
                // Colours are compared as ARGB integers because Color equality also compares
                // whether a colour is named.
                Assert.Equal(unchecked((int)0xFFC0C0C0), ui.Get<Panel>("panelgridcolor5").BackColor.ToArgb());
            }
        }

        [Fact]
        public void PicksTheFivePrintFontsKeptBySave()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(3);
                //打印页面样式一组在设计中隐藏 (groupBox12.Visible = false)
                foreach (string button in FontButtons)
                {
                    // The answer is queued before each click. Click asserts that it was consumed,
                    // so each of the five buttons must open a font dialog.
                    Ui.AnswerFont("WenQuanYi Micro Hei", "14");
                    // These buttons sit in a group hidden in the designer, so hidden is true and
                    // Click is raised directly instead of through PerformClick.
                    ui.Click(button, true);
                }
                Assert.All(Fonts, font => Assert.Equal("WenQuanYi Micro Hei", ui.Text("textBox" + font)));
                Assert.All(FontSizes, size => Assert.Equal("14", ui.Text(size)));
                ui.Click("buttonstandardsave");

                ui.Start();
                ui.Tab(3);
                Assert.All(Fonts, font => Assert.Equal("WenQuanYi Micro Hei", ui.Text("textBox" + font)));
                Assert.All(FontSizes, size => Assert.Equal("14", ui.Text(size)));
            }
        }

        [Fact]
        public void SavesBasicSettingsButNotWithNonNumericValueOrEmptyPassword()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(3);
                ui.Text("textBoxfloorheigth", "3000");
                ui.Text("textBoxUrl", "http://127.0.0.1/plan/");
                // After the restart this width reads back as 30000, so the fractional part is not
                // kept.
                ui.Text("textBoxScenseSizewidth", "30000.5");
                ui.Text("textBoxGridUint", "50");
                Ui.AnswerColor(Color.Black);
                ui.Click("panelbackColor");
                Ui.AnswerColor(Color.Yellow);
                ui.Click("panelgridcolor10");
                ui.Click("buttonstandardsave");

                // Both later saves must be refused as a whole. The first has a non-numeric floor
                // height; the second has a valid 3300 but an empty password. After the restart the
                // floor height is still 3000 and the password is still the shipped one.
                ui.Text("textBoxfloorheigth", "高");
                ui.Click("buttonstandardsave");
                ui.Text("textBoxfloorheigth", "3300");
                ui.Text("textBoxpassword", "");
                ui.Click("buttonstandardsave");

                ui.Start();
                ui.Tab(3);
                Assert.Equal(new[] { "3000", "http://127.0.0.1/plan/", "30000", "50", "admin" },
                    new[] { "textBoxfloorheigth", "textBoxUrl", "textBoxScenseSizewidth", "textBoxGridUint", "textBoxpassword" }.Select(ui.Text));
                Assert.Equal(Color.Black.ToArgb(), ui.Get<Panel>("panelbackColor").BackColor.ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), ui.Get<Panel>("panelgridcolor10").BackColor.ToArgb());
            }
        }
    }
}
