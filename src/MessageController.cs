/*
 * Drives a three-step message screen (launcher, list, detail) backed by a FelloPush component that
 * Start finds by name. Views are switched by invoking open and close methods by name from a list
 * whose order fixes each view's index, and currentIndex tracks which view is shown. The list
 * rebuilds its rows from stored messages, and each row's button opens the detail. The detail loads
 * the message URL into a web view and marks the message read. Message callbacks can also open a
 * message directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class MessageController : MonoBehaviour
{
    [SerializeField]
    public RectTransform MessageListNodePrefab;
    public RectTransform MessageLauncherTransform;
    public RectTransform MessageListTransform;
    public RectTransform MessageDetailTransform;
    public RectTransform MessageListContentTransform;
    
    /// <summary>
    /// The open and close names are passed to MonoBehaviour.Invoke, so they must match this class's
    /// method names exactly.
    /// </summary>
    class ViewState {
        public static int IndexLauncher = 0;
        public static int IndexList = 1;
        public static int IndexDetail = 2;
        
        public string OpenMethod { get; set; }
        public string CloseMethod { get; set; }
        public bool Enabled { get; set; }
        
        public ViewState(string open, string close, bool enabled) {
            OpenMethod = open;
            CloseMethod = close;
            Enabled = enabled;
        }
    }
    private List<ViewState> viewStates;
    
    private FelloPush fello;
    private int currentIndex;
    private string currentMessageId;
    
    /// <summary>
    /// List order fixes the indices: launcher 0, list 1 and detail 2, matching the static constants
    /// above.
    /// </summary>
    public MessageController() {
        List<ViewState> list = new List<ViewState>();
        
        list.Add(new ViewState("OpenLauncher", "CloseLauncher", true));
        list.Add(new ViewState("OpenList", "CloseList", true));
        list.Add(new ViewState("OpenDetail", "CloseDetail", true));

        viewStates = list;
    }

    void Start()
    {
        // fello must be set before any view opens, because the list and detail read messages
        // through it.
        fello = GameObject.Find("FelloPush").GetComponent<FelloPush>();
    }

    void Update()
    {

    }

    /// <summary>
    /// Moving forward closes and opens every step between the current view and the target. Jumping
    /// from the launcher to the detail view therefore also opens and closes the list. A target at
    /// or behind the current view is first stepped back below with CloseView, so the detail opened
    /// again loads its new message. Index 0 is rejected.
    /// </summary>
    public void OpenView(int index) {
        if (index <= 0 || index > viewStates.Count - 1) {
            throw new ArgumentException("view index out of range", "index");
        }
        
        if (currentIndex == ViewState.IndexLauncher && index == ViewState.IndexLauncher) {
            return;
        }
        
        if (currentIndex == viewStates.Count && index == viewStates.Count) {
            return;
        }
        
        // For example, on the detail (2), OpenView(2) steps back to the list, and then the loop
        // below closes the list and opens the detail again.
        while (currentIndex >= index) {
            CloseView();
        }
        
        // Step i closes view i and opens view i+1, so going from 0 to 2 runs four invokes.
        for (int i = currentIndex; i < index; i++) {
            ViewState oldViewState = viewStates[i];
            ViewState state = viewStates[i + 1];
            
            Invoke(oldViewState.CloseMethod, 0);
            Invoke(state.OpenMethod, 0);
        }
        
        currentIndex = index;
    }

    public void OpenViewForDetail(string messageId) {
        currentMessageId = messageId;
        OpenView(ViewState.IndexDetail);
    }
    
    public void CloseView() {
        if (currentIndex <= ViewState.IndexLauncher) {
            return;
        }
        
        ViewState oldViewState = viewStates[currentIndex];
        ViewState state = viewStates[currentIndex - 1];
            
        Invoke(oldViewState.CloseMethod, 0);
        Invoke(state.OpenMethod, 0);
        
        currentIndex -= 1;
    }
    
    private void OpenLauncher() {
        MessageLauncherTransform.gameObject.SetActive(true);
    }

    private void CloseLauncher() {
        MessageLauncherTransform.gameObject.SetActive(false);
    }

    private void OpenList() {
        MessageListTransform.gameObject.SetActive(true);
        ReloadMessages();
        fello.UpdateMessages();
    }
    
    private void ReloadMessages() {
        // Old rows are destroyed before new ones are built, and Destroy takes effect at the end of
        // the frame.
        foreach (Transform child in MessageListContentTransform) {
            Destroy(child.gameObject);
        }
        
        IList<Message> messages = fello.GetStoredMessages();
        
        foreach (Message message in messages) {
            string messageId = message.message_id;
            string title = message.title;
            // delivered_at is seconds since the Unix epoch in UTC. For example, 86400 becomes
            // 1970/1/2 0:00:00 UTC, which is then shown in local time.
            System.DateTime deliveredAt = (new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc)).AddSeconds(message.delivered_at).ToLocalTime();
            string date = deliveredAt.ToString("yyyy/M/d H:mm:ss");
            // Only 1 counts as read, and any other value shows the unread marker.
            bool read = message.read == 1;
            
            RectTransform messageRow = Instantiate(MessageListNodePrefab);
            
            // messageId is declared inside the loop, so each row's click handler captures its own
            // id.
            messageRow.GetComponentInChildren<Button>().onClick.AddListener(() => OpenViewForDetail(messageId));
            // The row prefab must have Button/Title, Button/Date and Button/Read children, or Find
            // returns null and these lines throw.
            messageRow.Find("Button/Title").gameObject.GetComponent<Text>().text = title;
            messageRow.Find("Button/Date").gameObject.GetComponent<Text>().text = date;
            messageRow.Find("Button/Read").gameObject.SetActive(! read);
            
            messageRow.SetParent(MessageListContentTransform, false);
        }
        
        int unreadCount = fello.GetUnreadMessageCount();
        SetUnreadCount(unreadCount);
    }
    
    public void SetUnreadCount(int unreadCount) {
        string Base = "お知らせ一覧を開く";
        GameObject TxtChild = MessageLauncherTransform.Find("Container/Button/Text").gameObject;
        // For example, 3 unread gives the base label followed by (未読 3 件), while zero shows the
        // base label alone.
        if (unreadCount == 0) {
            TxtChild.GetComponent<Text>().text = Base;
        } else {
            TxtChild.GetComponent<Text>().text = Base + " (未読 " + unreadCount + " 件)";
        }
        
    }
    
    private void CloseList() {
        MessageListTransform.gameObject.SetActive(false);
        foreach (Transform child in MessageListContentTransform) {
            Destroy(child.gameObject);
        }
    }

    private void OpenDetail() {
        // OpenViewForDetail and the message callbacks set the id before the detail opens.
        if (currentMessageId == null || currentMessageId.Equals(string.Empty)) {
            return;
        }
        
        MessageDetailTransform.gameObject.SetActive(true);
        
        Message message = fello.GetMessage(currentMessageId);
        
        WebViewObject webView = MessageDetailTransform.gameObject.GetComponentInChildren<WebViewObject>();

        webView.Init(cb: (msg) =>
        {
            Debug.Log(msg);
        });
        webView.SetMargins(10, 100, 10, 10);
        webView.LoadURL(message.url);
        webView.SetVisibility(true);
        
        // Opening marks the message read and refreshes, so the list shows it as read when it is
        // rebuilt.
        fello.MarkMessagesRead(new List<string>{currentMessageId});
        fello.UpdateMessages();
    }
    
    private void CloseDetail() {
        MessageDetailTransform.gameObject.GetComponentInChildren<WebViewObject>().SetVisibility(false);
        MessageDetailTransform.gameObject.SetActive(false);
    }

    public void onLaunchFromNotification(string param)
    {
        Debug.Log("MessageController onLaunchFromNotification:" + param);
    }

    public void onLaunchFromMessage(string param)
    {
        Debug.Log("MessageController onLaunchFromMessage:" + param);
        // The payload is JSON mapped onto CallbackParams, whose id field names the message.
        CallbackParams parsed = JsonMapper.ToObject<CallbackParams>(param);
        string messageId = parsed.id;
        
        fello.MarkMessagesRead(new List<string>{messageId});
        Message message = fello.GetMessage(messageId);
        string id = message.message_id;
        OpenViewForDetail(id);
    }

    public void onUpdateMessages()
    {
        Debug.Log("MessageController onUpdateMessages");
        // Rebuilds the rows and the unread label from the stored messages each time it is called.
        ReloadMessages();
    }
}
