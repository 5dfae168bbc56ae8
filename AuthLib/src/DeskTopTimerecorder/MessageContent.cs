/*
 * Renders either administrator messages or system messages into a WinForms WebBrowser as a
 * generated HTML page, and opens links clicked in that page in an external browser. SetContent
 * asks whether the message source for the configured type exists, then either builds a page and
 * assigns it to DocumentText, or blanks the browser. The page's head carries CSS built from the
 * theme colors, and its body holds one table per message. Admin messages come from AdminMessage's
 * DTO list, while system messages are read from an XML file in the common data folder.
 * DocumentClicked shares the nowOpenLink flag and a three-second timer with the link helpers, so
 * further clicks are dropped while a link is being opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;
using System.Drawing;
using System.Net;

using DeskTopTimerecorder.Entity;
using DeskTopTimerecorder.Entity.Dto;
using DeskTopTimerecorder.Utility;

namespace DeskTopTimerecorder
{
    /// <summary>
    /// Holds one browser, message type and theme for its whole life; the type fixed in the
    /// constructor chooses both the extra stylesheet rules and the body generator.
    /// </summary>
    public class MessageContent
    {
        /// <summary>
        /// Reflects only the outcome of the most recent SetContent call; it starts false and no
        /// other member changes it.
        /// </summary>
        private bool _visible;
        public bool Visible
        {
            get { return _visible; }
        }

        private WebBrowser _browser;
        private ThemeDTO _theme;
        /// <summary>
        /// Only ADMIN_MESSAGE and SYSTEM_MESSAGE produce type-specific styles, body content or a
        /// positive existence check; any other value gives an empty body and makes IsMessageExists
        /// return false.
        /// </summary>
        private MessageBase.MessageType _messageType;

        /// <summary>
        /// Set true when a click is accepted and cleared either when the timer ticks or when the
        /// click hits no link; while it is true, DocumentClicked returns at once.
        /// </summary>
        private bool nowOpenLink;
        /// <summary>
        /// Created anew by RunTimer for each accepted click and disposed and nulled by
        /// DisposeTimer, so in the shown paths it is null whenever nowOpenLink is false.
        /// </summary>
        Timer linkControlTimer;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="inWebBrowser">メッセージ表示欄</param>
        /// <param name="inMessageType">メッセージ種別</param>
        /// <param name="inTheme">表示テーマ</param>
        public MessageContent(WebBrowser inWebBrowser, MessageBase.MessageType inMessageType, ThemeDTO inTheme)
        {
            _browser = inWebBrowser;
            _messageType = inMessageType;
            _theme = inTheme;
        }

        /// <summary>
        /// _browserに描画
        /// </summary>
        public void SetContent()
        {
            // Admin messages need their message file to exist and system messages need
            // SystemMessage's existence check to pass; an unknown type counts as absent and takes
            // the clearing branch.
            if (IsMessageExists())
            {
                MakeContent();
                // Visible records which branch ran, not whether the body actually contains any
                // message rows.
                _visible = true;
            }
            else
            {
                // Assigning an empty document replaces whatever was shown before, so no earlier
                // messages remain visible.
                ClearContent();
                _visible = false;
            }
        }

        /// <summary>
        /// 描画を準備
        /// </summary>
        private void MakeContent()
        {
            // The page is assembled as html, head with one style element, then the body for the
            // current type; no doctype is written.
            StringBuilder sb = new StringBuilder();
            sb.Append("<html>");
            sb.Append("<head>" + SetCss() + "</head>");
            sb.Append(SetBody());
            sb.Append("</html>");

            // Setting DocumentText makes the control load this string as a new document in place
            // of the previous one.
            _browser.DocumentText = sb.ToString();
        }

        /// <summary>
        /// _browserを空にする
        /// </summary>
        private void ClearContent()
        {
            _browser.DocumentText = "";
        }

        /// <summary>
        /// css設定
        /// </summary>
        /// <returns></returns>
        private string SetCss()
        {
            // Rules shared by both types come first; each theme color goes through
            // ColorTranslator.ToHtml, so for example Color.FromArgb(255, 0, 0) is written as
            // #FF0000.
            StringBuilder sb = new StringBuilder();
            sb.Append("<style type=\"text/css\">");
            sb.Append("  body { ");
            sb.Append("      font-family : \"MS UI Gothic\",sans-serif; ");
            sb.Append(string.Format("      background-color :{0}; ", ColorTranslator.ToHtml(_theme.MessageBackColor)));
            sb.Append("      margin-top    : 0px; ");
            sb.Append("  } ");
            sb.Append("  div.one_message { ");
            sb.Append("      width          : 100%; ");
            sb.Append("      padding-top    : 5px; ");
            sb.Append("  } ");
            sb.Append("  table {");
            sb.Append("      width         : 100%; ");
            sb.Append("      padding-left  : 5px; ");
            sb.Append("      padding-right : 5px; ");
            sb.Append("      text-align    : left; ");
            sb.Append("      text-valign   : top; ");
            sb.Append("      word-wrap     : break-word; ");
            sb.Append("  } ");
            sb.Append("  hr.border { ");
            sb.Append("      width            : 100%; ");
            sb.Append("      margin           : 0;  ");
            sb.Append("      padding          : 0;  ");
            sb.Append("      height           : 0;  ");
            sb.Append("      border           : 0;  ");
            // border-top draws a one-pixel solid line and the border-top-color rule after it sets
            // only that line's color, giving a themed separator of zero height.
            sb.Append("      border-top       : 1px solid;");
            sb.Append(string.Format("      border-top-color            : {0}; ", ColorTranslator.ToHtml(_theme.MessageHrColor)));
            sb.Append("  } ");

            // 管理者／システムメッセージ用スタイルを付加
            switch (_messageType)
            {
                case MessageBase.MessageType.ADMIN_MESSAGE:
                    sb.Append(GetAdminMessageCss());
                    break;
                case MessageBase.MessageType.SYSTEM_MESSAGE:
                    sb.Append(GetSystemMessageCss());
                    break;
            }

            sb.Append("</style>");
            return sb.ToString();
        }

        /// <summary>
        /// システムメッセージ用のスタイルを格納する
        /// </summary>
        /// <returns></returns>
        private string GetSystemMessageCss()
        {
            // The classes title, time, detail_link_area and detail_link here match the markup that
            // GetSystemMessageContent writes.
            StringBuilder sb = new StringBuilder();
            sb.Append("  .title {");
            sb.Append("      font-weight     : bold; ");
            sb.Append("      padding-bottom  : 5px; ");
            sb.Append(string.Format("      color       : {0}; ", ColorTranslator.ToHtml(_theme.SystemMessageTitleColor)));
            sb.Append("      font-size       : 15px; ");
            sb.Append("  }");
            sb.Append("  .time {");
            sb.Append("      padding-left  : 5px; ");
            sb.Append("      padding-right : 5px; ");
            sb.Append(string.Format("      color         : {0}; ", ColorTranslator.ToHtml(_theme.SystemMessageTimeColor)));
            sb.Append("      font-size     : 13px; ");
            sb.Append("  }");
            sb.Append("  .detail_link_area {");
            sb.Append("      padding-left  : 5px; ");
            sb.Append("      padding-right : 5px; ");
            sb.Append("  }");
            sb.Append("  .detail_link {");
            sb.Append("      padding       : 0; ");
            sb.Append("      font-size     : 13px; ");
            sb.Append(string.Format("      color         : {0}; ", ColorTranslator.ToHtml(_theme.SystemMessageLinkColor)));
            sb.Append("  }");
            // The pseudo-class rules follow the .detail_link rule in link, visited, hover, active
            // order, so hover and active win over link and visited when they apply.
            sb.Append("  .detail_link:link    { " + string.Format(" color : {0}; ", ColorTranslator.ToHtml(_theme.SystemMessageLinkColor)) + " } ");
            sb.Append("  .detail_link:visited { " + string.Format(" color : {0}; ", ColorTranslator.ToHtml(_theme.SystemMessageLinkVisitedColor)) + " } ");
            sb.Append("  .detail_link:hover   { " + string.Format(" color : {0}; ", ColorTranslator.ToHtml(_theme.SystemMessageLinkHoverColor)) + " } ");
            sb.Append("  .detail_link:active  { " + string.Format(" color : {0}; ", ColorTranslator.ToHtml(_theme.SystemMessageLinkActiveColor)) + " } ");

            return sb.ToString();
        }

        /// <summary>
        /// 管理者メッセージ用スタイル取得
        /// </summary>
        /// <returns></returns>
        private string GetAdminMessageCss()
        {
            // These classes match GetAdminMessageContent: new_message_count for the unread banner,
            // new_message or normal_message on each table, new_mark for the unread cell and
            // content for the text cell.
            StringBuilder sb = new StringBuilder();
            sb.Append("  .new_message_count { ");
            sb.Append("      width            : 100%; ");
            sb.Append("      padding-top      : 5px; ");
            sb.Append("      padding-bottom      : 5px; ");
            sb.Append(string.Format("      color            : {0}; ", ColorTranslator.ToHtml(_theme.AdminMessageNewCountColor)));
            sb.Append(string.Format("      background-color : {0}; ", ColorTranslator.ToHtml(_theme.AdminMessageNewCountBackColor)));
            sb.Append("      border-style     : none; ");
            sb.Append("      font-size        : 15px; ");
            sb.Append("      text-align       : center; ");
            sb.Append("      text-valign      : middle; ");
            sb.Append("  }");
            sb.Append("  .new_message {");
            sb.Append(string.Format("      color         : {0}; ", ColorTranslator.ToHtml(_theme.AdminMessageNewTextColor)));
            sb.Append("  }");
            sb.Append("  .normal_message {");
            sb.Append(string.Format("      color         : {0}; ", ColorTranslator.ToHtml(_theme.AdminMessageTextColor)));
            sb.Append("  }");
            sb.Append("  .new_mark {");
            sb.Append("      font-weight : bold; ");
            sb.Append("      font-size   : 15px; ");
            sb.Append("  }");
            sb.Append("  .content {");
            sb.Append("      font-size   : 15px; ");
            sb.Append("  }");

            return sb.ToString();
        }

        /// <summary>
        /// body取得
        /// </summary>
        /// <returns></returns>
        private string SetBody()
        {
            // The body is filled only for the two known types; any other type gives an empty body
            // element.
            StringBuilder sb = new StringBuilder();
            sb.Append("<body>");
            switch (_messageType)
            {
                case MessageBase.MessageType.ADMIN_MESSAGE:
                    sb.Append(GetAdminMessageContent());
                    break;
                case MessageBase.MessageType.SYSTEM_MESSAGE:
                    sb.Append(GetSystemMessageContent());
                    break;
            }
            sb.Append("</body>");

            return sb.ToString();
        }

        /// <summary>
        /// 管理者からのお知らせの表示html取得
        /// </summary>
        /// <returns></returns>
        private string GetAdminMessageContent()
        {
            // A null list yields an empty string, which leaves the body blank even though
            // SetContent has already chosen the visible branch.
            List<AdminMessageDTO> messageList = AdminMessage.GetAdminMessageDTOList();
            if (messageList == null)
            {
                return "";
            }

            // 未読件数
            int newCount = messageList.Where(message => (message.NewFlag == 1)).Count();

            StringBuilder sb = new StringBuilder();
            // The banner appears only when at least one message is unread; with 3 unread messages,
            // the format string from message key 143 receives 3 as its {0}.
            if (newCount > 0)
            {
                // 末尾に{0}が来る仕様。特殊仕様なので、翻訳詰所には入れず注釈を記載。
                // 日本語原文： - 未読のお知らせが {0} 件あります -
                string messageHeadder = I18n.GetMessage("143");
                sb.Append("<div class=\"new_message_count\">");
                sb.Append(string.Format(messageHeadder, newCount));
                sb.Append("</div>");
            }

            // i counts from 1 so that a separator follows every message except the last; with 3
            // messages, lines are drawn after the first and the second.
            int i = 1;
            // 1件ずつ、表示用htmlを出力する
            foreach (AdminMessageDTO message in messageList)
            {
                // Only a NewFlag of exactly 1 counts as unread; any other value is shown in the
                // normal style with no unread mark.
                bool isNew = (message.NewFlag == 1);
                string cssClass = "normal_message";
                if (isNew)
                {
                    cssClass = "new_message";
                }

                sb.Append("<div class=\"one_message\">");
                sb.Append("<table border=\"0\" cellspacing=\"0\" class=\"" + cssClass + "\">");
                if (isNew)
                {
                    sb.Append("<tr>");
                    // 未読マーク
                    sb.Append("<td class=\"new_mark\">" + I18n.GetMessage("144") + "</td>");
                    sb.Append("</tr>");
                }
                sb.Append("<tr>");
                sb.Append("<td class=\"content\">");
                // Splitting on \n with RemoveEmptyEntries drops blank lines, so "a\n\nb" renders
                // as a<br />b, and a message with no text leaves the cell empty.
                string[] lines = message.Content.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                for (int lineCounter = 0; lineCounter < lines.Length; lineCounter++)
                {
                    // Each line is HTML-encoded, so characters such as < and & appear as text, and
                    // <br /> is inserted only between lines, never after the last one.
                    sb.Append(WebUtility.HtmlEncode(lines[lineCounter]));
                    if (lineCounter < lines.Length - 1)
                    {
                        sb.Append("<br />");
                    }
                }
                sb.Append("</td>");
                sb.Append("</tr>");
                sb.Append("</table>");
                sb.Append("</div>");

                if (i < messageList.Count())
                {
                    sb.Append("<hr class=\"border\">");
                }

                i++;
            }

            return sb.ToString();
        }

        /// <summary>
        /// 運営側からのお知らせの表示html取得
        /// </summary>
        /// <returns></returns>
        private string GetSystemMessageContent()
        {
            //XML全体を読込
            XDocument xDoc = XDocument.Load(Path.Combine(CommonUtility.GetCommonDataFolder(MessageBase.MessageFileDirName), SystemMessage.SystemMessageFileName));
            if (xDoc == null)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            // Each messages element is handled separately and i restarts at 1 inside it, so
            // separators are drawn only between messages of the same group, never between groups.
            foreach (XElement messages in xDoc.Descendants(SystemMessage.tagMessages))
            {
                int i = 1;
                // Descendants matches message elements at any depth beneath the group, not only
                // its direct children.
                foreach (XElement message in messages.Descendants(SystemMessage.tagMessage))
                {
                    // Each field is read with an empty-string second argument, and a row is
                    // written below only for fields that come back non-empty.
                    string title = message.Attribute(SystemMessage.tagTitle, "");
                    string noticeday = message.Attribute(SystemMessage.tagDay, "");
                    string noticetime = message.Attribute(SystemMessage.tagTime, "");
                    string linkurl = message.Attribute(SystemMessage.tagEncryptLinkUrl, "");
                    string linktext = message.Attribute(SystemMessage.tagLinkText, "");

                    sb.Append("<div class=\"one_message\">");
                    sb.Append("<table border=\"0\" cellspacing=\"0\">");
                    if (!string.IsNullOrEmpty(title))
                    {
                        sb.Append("<tr>");
                        sb.Append("<th class=\"title\">");
                        sb.Append(WebUtility.HtmlEncode(title));
                        sb.Append("</th>");
                        sb.Append("</tr>");
                    }

                    if (!string.IsNullOrEmpty(noticeday))
                    {
                        sb.Append("<tr>");
                        sb.Append("<td class=\"time\">");
                        sb.Append(WebUtility.HtmlEncode(noticeday));
                        sb.Append("</td>");
                        sb.Append("</tr>");
                    }

                    if (!string.IsNullOrEmpty(noticetime))
                    {
                        sb.Append("<tr>");
                        sb.Append("<td class=\"time\">");
                        sb.Append(WebUtility.HtmlEncode(noticetime));
                        sb.Append("</td>");
                        sb.Append("</tr>");
                    }

                    // The link row depends only on linkurl; an empty linktext still produces an
                    // anchor, just one with no visible text.
                    if (!string.IsNullOrEmpty(linkurl))
                    {
                        sb.Append("<tr>");
                        sb.Append("<td class=\"detail_link_area\">");
                        // The stored URL value is passed through CommonUtility.DecryptBase64String
                        // and then encoded for the attribute, so a quote in it cannot end the href
                        // value early.
                        sb.Append("<a class=\"detail_link\" href=\"" + WebUtility.HtmlEncode(CommonUtility.DecryptBase64String(linkurl)) + "\" target=\"_blank\">");
                        sb.Append(WebUtility.HtmlEncode(linktext));
                        sb.Append("</a>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                    }
                    sb.Append("</table>");
                    sb.Append("</div>");

                    // The loop compares against the group's total message count so that the last
                    // message in each group gets no separator.
                    if (i < messages.Descendants(SystemMessage.tagMessage).Count())
                    {
                        sb.Append("<hr class=\"border\">");
                    }

                    i++;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// 保持しているメッセージ種別に合った、メッセージファイルが存在しているか
        /// </summary>
        /// <returns></returns>
        private bool IsMessageExists()
        {
            // Returns true only when the check for the current type passes; each break falls
            // through to false.
            switch (_messageType)
            {
                case MessageBase.MessageType.ADMIN_MESSAGE:
                    if (AdminMessage.IsAdminMessageFileExists())
                    {
                        return true;
                    }
                    break;
                case MessageBase.MessageType.SYSTEM_MESSAGE:
                    if (SystemMessage.IsSystemMessageExists())
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// 表示中のHTMLDocument内のHTMLElementから、リンク先をURLを取得
        /// </summary>
        /// <param name="element">クリックされたHTMLElement</param>
        /// <returns>取得できたリンク先URL</returns>
        private string GetLinkUrlFromHtmlElement(HtmlElement element)
        {
            // Returns an empty string when neither the element nor its direct parent is an anchor,
            // for example on a click on the table background or the page margin.
            string linkUrl = "";
            //HTMLElementがアンカータグの場合はリンクURLを取得する
            if (IsAnchroTagString(element.TagName))
            {
                linkUrl = element.GetAttribute("href");
            }
            // HTMLElemnetがリンクタグの下タグの場合も同様
            else if (element.Parent != (HtmlElement)null && IsAnchroTagString(element.Parent.TagName))
            {
                // Only one level up is checked, so an element nested two levels inside an anchor
                // yields no URL.
                linkUrl = element.Parent.GetAttribute("href");
            }

            return linkUrl;
        }

        /// <summary>
        /// タイマー開始
        /// </summary>
        private void RunTimer()
        {
            // A fresh WinForms Timer is created for each accepted click, and its Tick is raised on
            // the UI thread.
            linkControlTimer = new Timer();
            linkControlTimer.Enabled = true;
            // The interval is in milliseconds, so after a link is opened, further clicks are
            // ignored for three seconds.
            linkControlTimer.Interval = 3000;
            linkControlTimer.Tick += new EventHandler(linkControlTimer_Tick);
        }

        /// <summary>
        /// タイマー停止しdispose
        /// </summary>
        private void DisposeTimer()
        {
            // Stopping before disposing ends the ticking, and setting the field to null marks that
            // no timer is alive.
            linkControlTimer.Stop();
            linkControlTimer.Dispose();
            linkControlTimer = null;
        }

        /// <summary>
        /// タイマー経過時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkControlTimer_Tick(object sender, EventArgs e)
        {
            // Clearing the flag lets the next click through, and disposing here makes the timer
            // fire only once.
            nowOpenLink = false;
            DisposeTimer();
        }

        /// <summary>
        /// 表示中のHTMLDocument内のHTMLElementから、リンクタグのURLを取得しブラウザにURLを表示
        /// リンクタグがない場合はタイマーを停止する
        /// </summary>
        /// <param name="element">クリックされたHTMLElement</param>
        private void OpenWebBrowserFromDocumentLink(HtmlElement element)
        {
            string url = GetLinkUrlFromHtmlElement(element);
            //URLが取得できた場合はURLを開く
            if (!string.IsNullOrEmpty(url))
            {
                // When a URL is found, the flag and the timer are left running, so further clicks
                // stay blocked until the tick three seconds later.
                ExternalApplicationUtility.OpenBrowser(url);
            }
            else
            {
                // A click that hits no link releases the guard at once, so it does not block the
                // next click for three seconds.
                nowOpenLink = false;
                DisposeTimer();
            }
        }

        /// <summary>
        /// リンクタグになっている文字列かを判断
        /// </summary>
        /// <param name="str">比較する文字列</param>
        /// <returns>判断結果</returns>
        private bool IsAnchroTagString(string str)
        {
            // Both a lowercase a and an uppercase A are accepted, because the reported tag name
            // may come in either case.
            return (str == "a" || str == "A");
        }

        /// <summary>
        /// GetElementFromPoint takes a point relative to the browser's client area, so callers must
        /// pass that rather than a screen position; the flag and the timer are set before the hit
        /// test so that a second click arriving meanwhile is dropped.
        /// </summary>
        public void DocumentClicked(Point MousePosition)
        {
            if (nowOpenLink)
            {
                return;
            }

            nowOpenLink = true;
            RunTimer();

            // ドキュメントのイベントを処理。メッセージがクリックされたときのみ処理
            System.Windows.Forms.HtmlElement e = _browser.Document.GetElementFromPoint(MousePosition);
            // The link helper either opens the URL, leaving the guard up until the timer ticks, or
            // releases the guard when the click hit no link.
            OpenWebBrowserFromDocumentLink(e);
        }
    }
}
