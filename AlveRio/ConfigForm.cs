/*
 * Loads the persisted application settings into the dialog's controls, lets the user edit them,
 * and on the setting button writes them back to Settings.Default and saves. When polling
 * parameters changed, the saved values are also pushed to the owner form's three worker objects,
 * which are then restarted. Interval text boxes show the stored interval divided by 60 with
 * integer division, and the save path multiplies the number back by 60. Every edit handler
 * re-enables the setting button, but only text edits and the mention and direct message enable
 * toggles set threadParamChanged. Leave handlers replace invalid numbers with defaults so that the
 * int.Parse calls on save find integers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlveRio
{
    public partial class ConfigForm : Form
    {
        /// <summary>
        /// Fallback values that the Leave handlers write into a text box when its entry is
        /// rejected; the intervals are in the units shown in the text boxes, not the stored units.
        /// </summary>
        private const int DEFAULT_MENSION_INTERVAL = 2;
        private const int DEFAULT_MENSION_COUNT = 5;
        /// <summary>
        /// Also used as the divisor and multiplier between stored interval settings and the shown
        /// numbers for the mention, friend and direct message intervals, so changing it changes
        /// that conversion too, not only the friend default.
        /// </summary>
        private const int DEFAULT_FRIEND_INTERVAL = 60;
        private const int DEFAULT_DIRECTMESSAGE_INTERVAL = 2;
        private const int DEFAULT_DIRECTMESSAGE_COUNT = 5;

        /// <summary>
        /// Set by text edits and by the mention and direct message enable toggles;
        /// SettingButton_Click reconfigures and restarts the owner's workers only when it is true,
        /// so the other checkboxes never cause a restart.
        /// </summary>
        private bool threadParamChanged;

        /// <summary>
        /// Holds the detail settings edited through CosoCommunicationDetailSettingForm; its
        /// UseVidalia and LocalProxyPort are copied into Settings on save, and its ValueChanged
        /// event enables the setting button.
        /// </summary>
        private CosoCommunicationSetting cosoCommSetting;

        public ConfigForm()
        {
            // Must run first: it creates the controls and wires their handlers, so each assignment
            // below also raises the matching TextChanged or CheckedChanged handler.
            InitializeComponent();

            //アイコンの設定をする
            if (AlveRioSkin.AlveRioIcon != null)
            {
                // Replaces the icon applied from resources only when a skin icon is available.
                this.Icon = AlveRioSkin.AlveRioIcon;
            }

            cosoCommSetting = new CosoCommunicationSetting();

            //各パラメータの初期化
            mensionIntervalTextBox.Text = (AlveRio.Properties.Settings.Default.GetMensionsInterval
                / DEFAULT_FRIEND_INTERVAL).ToString();
            mensionCountTextBox.Text = AlveRio.Properties.Settings.Default.MensionsCount.ToString();
            // Integer division truncates: a stored 120 shows as 2, while a stored 90 shows as 1,
            // and saving then writes 60 back.
            friendIntervalTextBox.Text = (AlveRio.Properties.Settings.Default.GetFriendsInterval
                / DEFAULT_FRIEND_INTERVAL).ToString();
            directMessageIntervalTextBox.Text = (AlveRio.Properties.Settings.Default.GetDirectMessageInterval
                / DEFAULT_FRIEND_INTERVAL).ToString();
            directMessageCountTextBox.Text = AlveRio.Properties.Settings.Default.DirectMessagesCount.ToString();

            //メンション取得
            if (AlveRio.Properties.Settings.Default.GetMensionsEnable)
            {
                // Checked raises CheckedChanged only when its value actually changes, so the
                // handler cannot be relied on to set Enabled; the explicit assignments cover the
                // case where the box already holds the assigned value.
                this.mensionEnableCheckBox.Checked = true;
                this.mensionCountTextBox.Enabled = true;
                this.mensionIntervalTextBox.Enabled = true;
            }
            else
            {
                this.mensionEnableCheckBox.Checked = false;
                this.mensionCountTextBox.Enabled = false;
                this.mensionIntervalTextBox.Enabled = false;
            }

            // Same pattern as the mention block: the direct message text boxes follow the checkbox
            // whether or not its handler runs.
            if (AlveRio.Properties.Settings.Default.GetDirectMessageEnable)
            {
                this.DMEnableCheckBox.Checked = true;
                this.directMessageCountTextBox.Enabled = true;
                this.directMessageIntervalTextBox.Enabled = true;
            }
            else
            {
                this.DMEnableCheckBox.Checked = false;
                this.directMessageCountTextBox.Enabled = false;
                this.directMessageIntervalTextBox.Enabled = false;
            }

            // Turning this on raises CheckBox_CheckedChanged, which enables the URL options; the
            // block below sets them again for the case where no event fires.
            urlFindEnableCheckBox.Checked = AlveRio.Properties.Settings.Default.UrlFindEnable;

            //指定したのが確認していいよだったら確認画面出す
            if (AlveRio.Properties.Settings.Default.UrlInsert == 3)
            {
                // UrlInsert codes are 3 confirm, 2 update, 1 insert, and anything else shows as no
                // insert; since the save path writes 0 for no insert, an unexpected stored value
                // such as 5 comes back as 0.
                this.updateRadioButton.Checked = false;
                this.insertRadioButton.Checked = false;
                this.noInsertRadioButton.Checked = false;
                this.confirmRadioButton.Checked = true;
            }
            //更新しますだったら
            else if (AlveRio.Properties.Settings.Default.UrlInsert == 2)
            {
                this.updateRadioButton.Checked = true;
                this.insertRadioButton.Checked = false;
                this.noInsertRadioButton.Checked = false;
                this.confirmRadioButton.Checked = false;
            }
            //貼り付けますだったら
            else if (AlveRio.Properties.Settings.Default.UrlInsert == 1)
            {
                this.updateRadioButton.Checked = false;
                this.insertRadioButton.Checked = true;
                this.noInsertRadioButton.Checked = false;
                this.confirmRadioButton.Checked = false;
            }
            //貼り付けるなだったら
            else
            {
                this.updateRadioButton.Checked = false;
                this.insertRadioButton.Checked = false;
                this.noInsertRadioButton.Checked = true;
                this.confirmRadioButton.Checked = false;
            }

            this.getTitleCheckBox.Checked = AlveRio.Properties.Settings.Default.UrlInsertWithTitle;

            //URLでタイトル取得等
            if (AlveRio.Properties.Settings.Default.UrlFindEnable)
            {
                this.insertRadioButton.Enabled = true;
                this.noInsertRadioButton.Enabled = true;
                this.updateRadioButton.Enabled = true;
                this.confirmRadioButton.Enabled = true;
                this.getTitleCheckBox.Enabled = true;
            }
            else
            {
                this.insertRadioButton.Enabled = false;
                this.noInsertRadioButton.Enabled = false;
                this.updateRadioButton.Enabled = false;
                this.confirmRadioButton.Enabled = false;
                this.getTitleCheckBox.Enabled = false;
            }

            //おといっぷり
            if (AlveRio.Properties.Settings.Default.OtositterEnable)
            {
                this.otositterEnableCheckBox.Checked = true;
            }
            else
            {
                this.otositterEnableCheckBox.Checked = false;
            }

            //タイムラインティッカー
            if (AlveRio.Properties.Settings.Default.TimelineTickerEnable)
            {
                this.timeLineTickerCheckBox.Checked = true;
            }
            else
            {
                this.timeLineTickerCheckBox.Checked = false;
            }

            //コソコミュニケーションツール設定画面
            if (AlveRio.Properties.Settings.Default.CosoCommunicationEnable)
            {
                // The detail button is usable only while the feature checkbox is on, matching
                // CosoCommCheckBox_CheckedChanged.
                this.cosoCommCheckBox.Checked = true;
                this.cosoCommDetailButton.Enabled = true;
            }
            else
            {
                this.cosoCommCheckBox.Checked = false;
                this.cosoCommDetailButton.Enabled = false;
            }

            //画像アップロードサーバ
            if (AlveRio.Properties.Settings.Default.UploadPictureToTwitter == 1)
            {
                // A stored 1 selects Twitter and any other value selects TwitPic; saving writes 1
                // or 2, so a stored 0 is saved back as 2.
                this.picTwitterRadioButton.Checked = true;
                this.picTwitPicRadioButton.Checked = false;
            }
            else
            {
                this.picTwitterRadioButton.Checked = false;
                this.picTwitPicRadioButton.Checked = true;
            }

            //めくり
            if (AlveRio.Properties.Settings.Default.ChangeLRControl)
            {
                this.changeLRControlCheckBox.Checked = true;
            }
            else
            {
                this.changeLRControlCheckBox.Checked = false;
            }

            // Populating the controls above raised the edit handlers, which enabled this button
            // and set threadParamChanged; resetting both here opens the dialog with nothing marked
            // as changed, and without it every save would restart the workers.
            settingButton.Enabled = false;
            threadParamChanged = false;
            // Subscribed only after the reset, so later ValueChanged events from cosoCommSetting
            // enable the button.
            cosoCommSetting.ValueChanged += new CosoCommunicationSetting.ValueChangedEventHandler(
                CosoCommSetting_ValueChanged);
        }

        /// <summary>
        /// コソコミュニケーションツール詳細設定値が変更された時実行するメソッド
        /// </summary>
        private void CosoCommSetting_ValueChanged()
        {
            // Does not set threadParamChanged, so changes to these detail values alone never
            // restart the workers.
            settingButton.Enabled = true;
        }

        /// <summary>
        /// テキストが変更されたら発行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_Changed(object sender, EventArgs e)
        {
            // Shared by all five numeric text boxes and raised on every keystroke, so the text can
            // be briefly invalid until the box's Leave handler normalizes it.
            settingButton.Enabled = true;
            threadParamChanged = true;
        }

        /// <summary>
        /// 設定ボタンを押したら実行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SettingButton_Click(object sender, EventArgs e)
        {
            // Disabled first; the form closes at the end of this method.
            settingButton.Enabled = false;

            // int.Parse throws FormatException on text that is not an integer. The boxes were
            // filled from integers in the constructor and are normalized by their Leave handlers
            // when focus moves away, such as to this button. Multiplying by 60 reverses the
            // constructor's division: "3" becomes 180.
            AlveRio.Properties.Settings.Default.GetMensionsInterval = int.Parse(this.mensionIntervalTextBox.Text)
            * DEFAULT_FRIEND_INTERVAL;
            AlveRio.Properties.Settings.Default.MensionsCount = int.Parse(this.mensionCountTextBox.Text);
            AlveRio.Properties.Settings.Default.GetFriendsInterval = int.Parse(this.friendIntervalTextBox.Text)
                * DEFAULT_FRIEND_INTERVAL;
            AlveRio.Properties.Settings.Default.GetDirectMessageInterval = int.Parse(this.directMessageIntervalTextBox.Text)
            * DEFAULT_FRIEND_INTERVAL;
            AlveRio.Properties.Settings.Default.DirectMessagesCount = int.Parse(this.directMessageCountTextBox.Text);
            AlveRio.Properties.Settings.Default.UrlFindEnable = this.urlFindEnableCheckBox.Checked;
            AlveRio.Properties.Settings.Default.GetMensionsEnable = this.mensionEnableCheckBox.Checked;
            AlveRio.Properties.Settings.Default.GetDirectMessageEnable = this.DMEnableCheckBox.Checked;
            //確認しますにしてたら
            if (this.confirmRadioButton.Checked)
            {
                // Uses the same codes as the constructor. The radio buttons are read even while
                // urlFindEnableCheckBox has disabled them, so the previous choice is kept.
                AlveRio.Properties.Settings.Default.UrlInsert = 3;
            }
            //更新しますにしてたら
            else if (this.updateRadioButton.Checked)
            {
                AlveRio.Properties.Settings.Default.UrlInsert = 2;
            }
            //貼り付けますにしてたら
            else if (this.insertRadioButton.Checked)
            {
                AlveRio.Properties.Settings.Default.UrlInsert = 1;
            }
            //入れないにしてたら
            else
            {
                AlveRio.Properties.Settings.Default.UrlInsert = 0;
            }
            AlveRio.Properties.Settings.Default.UrlInsertWithTitle = this.getTitleCheckBox.Checked;
            AlveRio.Properties.Settings.Default.OtositterEnable = this.otositterEnableCheckBox.Checked;
            AlveRio.Properties.Settings.Default.TimelineTickerEnable = this.timeLineTickerCheckBox.Checked;
            AlveRio.Properties.Settings.Default.CosoCommunicationEnable = this.cosoCommCheckBox.Checked;
            // The detail values are copied from cosoCommSetting whether or not cosoCommCheckBox is
            // checked.
            AlveRio.Properties.Settings.Default.UseVidalia = this.cosoCommSetting.UseVidalia;
            AlveRio.Properties.Settings.Default.LocalProxyPort = this.cosoCommSetting.LocalProxyPort;

            //画像アップロードサーバ
            if (this.picTwitterRadioButton.Checked)
            {
                // 1 means Twitter and 2 means TwitPic; the constructor treats any value other than
                // 1 as TwitPic.
                AlveRio.Properties.Settings.Default.UploadPictureToTwitter = 1;
            }
            else
            {
                AlveRio.Properties.Settings.Default.UploadPictureToTwitter = 2;
            }

            //めくり
            if (this.changeLRControlCheckBox.Checked)
            {
                AlveRio.Properties.Settings.Default.ChangeLRControl = true;
            }
            else
            {
                AlveRio.Properties.Settings.Default.ChangeLRControl = false;
            }

            // Settings are saved before the workers are updated, and the values pushed to them are
            // read back from Settings.Default. The worker block needs Owner to be a
            // AlverioMainForm; a null Owner makes the casts yield null and the member access throw.
            AlveRio.Properties.Settings.Default.Save();

            //スレッド関連のパラメータが変更されていたら
            if (threadParamChanged == true)
            {
                ((AlverioMainForm)Owner).mensionThread.Enable = AlveRio.Properties.Settings.Default.GetMensionsEnable;
                ((AlverioMainForm)Owner).mensionThread.Interval = AlveRio.Properties.Settings.Default.GetMensionsInterval;
                ((AlverioMainForm)Owner).mensionThread.MensionCount = AlveRio.Properties.Settings.Default.MensionsCount;

                ((AlverioMainForm)Owner).friendsThread.Interval = AlveRio.Properties.Settings.Default.GetFriendsInterval;

                ((AlverioMainForm)Owner).directMessagesThread.Enable = AlveRio.Properties.Settings.Default.GetDirectMessageEnable;
                ((AlverioMainForm)Owner).directMessagesThread.Interval = AlveRio.Properties.Settings.Default.GetDirectMessageInterval;
                ((AlverioMainForm)Owner).directMessagesThread.DirectMessageCount = AlveRio.Properties.Settings.Default.DirectMessagesCount;

                ((AlverioMainForm)Owner).mensionThread.ReStart();
                ((AlverioMainForm)Owner).friendsThread.ReStart();
                ((AlverioMainForm)Owner).directMessagesThread.ReStart();
            }

            // Settings.Default is written only in this method, so closing the dialog any other way
            // leaves the stored settings unchanged.
            this.Close();
        }

        /// <summary>
        /// メンション取得間隔のテキストボックスからフォーカスが外れたら発行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MensionInterval_Leava(object sender, EventArgs e)
        {
            int temp;
            // Any non-integer, zero or negative entry, such as "abc" or "-1", becomes 2. There is
            // no upper limit, and the replacement raises TextChanged, which marks
            // threadParamChanged.
            if (!int.TryParse(mensionIntervalTextBox.Text, out temp)
                || temp <= 0)
            {
                mensionIntervalTextBox.Text = DEFAULT_MENSION_INTERVAL.ToString();
            }
        }

        /// <summary>
        /// メンション取得件数のテキストボックスからフォーカスが外れたら発行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MensionCount_Leave(object sender, EventArgs e)
        {
            int temp;
            // Counts must be from 1 to 100; "0", "101" or an empty box become 5.
            if (!int.TryParse(mensionCountTextBox.Text, out temp)
                || temp <= 0 || temp > 100)
            {
                mensionCountTextBox.Text = DEFAULT_MENSION_COUNT.ToString();
            }
        }

        /// <summary>
        /// フォロワー取得間隔のテキストボックスからフォーカスが外れたら発行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FriendInterval_Leave(object sender, EventArgs e)
        {
            int temp;
            // Defaults to 60 shown units, which the save path stores as 3600.
            if (!int.TryParse(friendIntervalTextBox.Text, out temp)
                || temp <= 0)
            {
                friendIntervalTextBox.Text = DEFAULT_FRIEND_INTERVAL.ToString();
            }
        }

        /// <summary>
        /// CheckBoxの状態が変化したら発行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only urlFindEnableCheckBox uses this handler. It enables or disables the four URL
            // radio buttons and the title checkbox together and leaves threadParamChanged alone.
            settingButton.Enabled = true;

            if (urlFindEnableCheckBox.Checked)
            {
                this.insertRadioButton.Enabled = true;
                this.noInsertRadioButton.Enabled = true;
                this.updateRadioButton.Enabled = true;
                this.confirmRadioButton.Enabled = true;
                this.getTitleCheckBox.Enabled = true;
            }
            else
            {
                this.insertRadioButton.Enabled = false;
                this.noInsertRadioButton.Enabled = false;
                this.updateRadioButton.Enabled = false;
                this.confirmRadioButton.Enabled = false;
                this.getTitleCheckBox.Enabled = false;
            }
        }

        /// <summary>
        /// RadioButtonの状態が変化したら発行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by the four URL radio buttons. Checking one unchecks the previously checked
            // one, so one click can raise this twice, and each call only enables the button.
            settingButton.Enabled = true;
        }

        /// <summary>
        /// ダイレクトメッセージ取得間隔のテキストボックスからフォーカスが外れたら発行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DirectMessageInterval_Leave(object sender, EventArgs e)
        {
            int temp;
            // Same rule as the mention interval: non-positive or non-integer entries become 2,
            // with no upper limit.
            if (!int.TryParse(directMessageIntervalTextBox.Text, out temp)
                || temp <= 0)
            {
                directMessageIntervalTextBox.Text = DEFAULT_DIRECTMESSAGE_INTERVAL.ToString();
            }
        }

        /// <summary>
        /// ダイレクトメッセージ取得件数のテキストボックスからフォーカスが外れたら発行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DirectMessageCount_Leave(object sender, EventArgs e)
        {
            int temp;
            // Same 1 to 100 range as the mention count; rejected entries become 5.
            if (!int.TryParse(directMessageCountTextBox.Text, out temp)
                || temp <= 0 || temp > 100)
            {
                directMessageCountTextBox.Text = DEFAULT_DIRECTMESSAGE_COUNT.ToString();
            }
        }

        /// <summary>
        /// メンション取得ONのチェックボックスの状態が変化したら発行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MensionEnable_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the boxes does not clear them; their values are still parsed and saved.
            if (this.mensionEnableCheckBox.Checked)
            {
                this.mensionCountTextBox.Enabled = true;
                this.mensionIntervalTextBox.Enabled = true;
            }
            else
            {
                this.mensionCountTextBox.Enabled = false;
                this.mensionIntervalTextBox.Enabled = false;

            }

            settingButton.Enabled = true;
            // Counts as a thread change because SettingButton_Click passes the Enable flag to the
            // mention worker before restarting it.
            threadParamChanged = true;
        }

        /// <summary>
        /// ダイレクトメッセージ取得ONのチェックボックスの状態が変化したら発行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DMEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (this.DMEnableCheckBox.Checked)
            {
                this.directMessageCountTextBox.Enabled = true;
                this.directMessageIntervalTextBox.Enabled = true;
            }
            else
            {
                this.directMessageCountTextBox.Enabled = false;
                this.directMessageIntervalTextBox.Enabled = false;
            }

            settingButton.Enabled = true;
            // Same reason as the mention toggle: the direct message worker receives this Enable
            // flag on save.
            threadParamChanged = true;
        }

        /// <summary>
        /// おといっぷり機能ONのチェックボックスの状態が変化したら発行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OtositterEnable_CheckedChanged(object sender, EventArgs e)
        {
            // Only enables the button; this setting is saved but causes no worker restart.
            settingButton.Enabled = true;
        }

        private void ConfigForm_Load(object sender, EventArgs e)
        {

        }

        private void timeLineTicker_CheckedChanged(object sender, EventArgs e)
        {
            settingButton.Enabled = true;
        }

        /// <summary>
        /// コソコミュニケーションツール連携チェックボックスの状態が変化したら発行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CosoCommCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking only disables the detail button; the values already held in
            // cosoCommSetting are still saved.
            if (cosoCommCheckBox.Checked)
            {
                cosoCommDetailButton.Enabled = true;
            }
            else
            {
                cosoCommDetailButton.Enabled = false;
            }
            
            settingButton.Enabled = true;
        }

        /// <summary>
        /// コソコミュニケーションツール詳細を押したら発行するメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CosoCommDetailButton_Click(object sender, EventArgs e)
        {
            // cosoCommSetting is passed by ref, so the detail form can modify or replace this
            // field. ShowDialog(this) blocks until that form closes, and Dispose releases it
            // immediately afterwards.
            CosoCommunicationDetailSettingForm comm = new CosoCommunicationDetailSettingForm(ref cosoCommSetting);
            comm.ShowDialog(this);
            comm.Dispose();
        }

        private void PicTwitterRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the two buttons opposite. Trace: checking Twitter sets TwitPic to false, and
            // TwitPic's handler then sets Twitter to !false, which is already true, so no further
            // event fires and the recursion stops.
            this.picTwitPicRadioButton.Checked = !this.picTwitterRadioButton.Checked;

            settingButton.Enabled = true;
        }

        private void PicTwitPicRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of the Twitter handler; the same trace with the roles swapped ends after one
            // extra call.
            this.picTwitterRadioButton.Checked = !this.picTwitPicRadioButton.Checked;

            settingButton.Enabled = true;
        }

        private void GetTitleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            settingButton.Enabled = true;
        }

        private void changeLRControlCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // As with the other plain checkboxes, the setting is saved without restarting any
            // worker.
            settingButton.Enabled = true;
        }
    }
}
