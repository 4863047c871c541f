using System;
using System.Windows.Forms;
namespace Packets{internal sealed partial class MainForm:Form{
/// <summary>
/// Any field other than the first map entry needs a keyword. A blank box shows a message and
/// returns before the filter, offset or list are touched. Any exception thrown later in this
/// handler is caught and shown as a message box, so a bad search never closes the window.
/// </summary>
private void OnCardSearchClick(object sender,EventArgs e){try{if(StringComparer.NotEqual(fieldComboBox.Text,StringResolver.GetString(51872))){
// The field-to-case map is built on first use and then kept in IndexMaps for later clicks. The
// first entry, or an unknown field, gives an empty filter, so all cards are listed. For the other
// fields, single quotes in the keyword are doubled before it is joined into the filter text. The
// date case builds a range from the day before the entered date up to that date. If the text does
// not parse, TryParse sets the date to DateTime.MinValue, AddDays(-1) then throws, and the catch
// shows that message. Every path that runs a search resets the offset and clears the target list
// before reloading the first page.
if(string.IsNullOrWhiteSpace(groupMessageBox.Text)){DialogResult result=MessageBox.Show(StringResolver.GetString(51881));return;}}string field;if((field=fieldComboBox.Text)!=null){if(IndexMaps.IndexMapC==null){var map=new System.Collections.Generic.Dictionary<string,int>(7);map.Add(StringResolver.GetString(51872),0);map.Add(StringResolver.GetString(51898),1);map.Add(StringResolver.GetString(51368),2);map.Add(StringResolver.GetString(51903),3);map.Add(StringResolver.GetString(51382),4);map.Add(StringResolver.GetString(51912),5);map.Add(StringResolver.GetString(51921),6);IndexMaps.IndexMapC=map;}int index;if(IndexMaps.IndexMapC.TryGetValue(field,out index))
{switch(index){case 0:
{cardFilter="";break;}case 1:
{cardFilter=StringConcat2.Concat(StringResolver.GetString(51926),groupMessageBox.Text.Replace("'","''"));break;}case 2:
{cardFilter=StringConcat2.Concat(StringResolver.GetString(51937),groupMessageBox.Text.Replace("'","''"));break;}case 3:
{cardFilter=StringConcatenator.Concatenate(StringResolver.GetString(51956),groupMessageBox.Text.Replace("'","''"),StringResolver.GetString(51429));break;}case 4:
{cardFilter=StringConcatenator.Concatenate(StringResolver.GetString(51977),groupMessageBox.Text.Replace("'","''"),StringResolver.GetString(52008));break;}case 5:
{cardFilter=StringConcatenator.Concatenate(StringResolver.GetString(52013),groupMessageBox.Text.Replace("'","''"),StringResolver.GetString(51429));break;}case 6:
{DateTime date=DateTime.Now;DateTime.TryParse(groupMessageBox.Text,out date);cardFilter=StringArrayConcatenator.Concat(new string[]{StringResolver.GetString(51926),StringResolver.GetString(52026),date.AddDays(-1.0).ToString(StringResolver.GetString(52057)),StringResolver.GetString(52078),date.ToString(StringResolver.GetString(52057)),StringResolver.GetString(51429)});break;}default:
{cardFilter="";break;}}}else
{cardFilter="";}}else
{cardFilter="";}cardCount=0;groupTargetCombo.Items.Clear();ReloadCards(1);}catch(Exception ex){MessageBox.Show(ex.Message);}}private void OnCardSearchKeyUp(object sender,KeyEventArgs e){if(e.KeyCode==Keys.Enter){groupSendButton.PerformClick();}}private void OnEditAmountClick(object sender,EventArgs e){if(cardListView.SelectedItems.Count<=0){MessageBox.Show(StringResolver.GetString(52093));return;}var dialog=new AmountDialog();if(dialog.ShowDialog()==DialogResult.OK){for(int i=0;i<cardListView.SelectedItems.Count;i+=1){var item=cardListView.SelectedItems[i];var card=ObjectAsCard.TryCast(item.Tag);card.Amount=dialog.AmountUpDown.Value;Database.UpdateCard(card);item.SubItems[4].Text=card.Amount.ToString();}}}private void LoadUsers(int page){var users=Database.QueryPage<Dapper.User>(ref userCount,userFilter,page,10,userSort,userOrder);if(adminCombo.Items.Count==0){long pageCount=Database.CalculatePageCount(userCount,10);adminLabel.Text=string.Format(StringResolver.GetString(51301),userCount,pageCount);for(int i=0;i<pageCount;i+=1){adminCombo.Items.Add(i+1);}if(page<=pageCount){adminCombo.SelectedIndex=page-1;}}adminList.Items.Clear();users.ForEach(AddUserRow);}private void OnUserPageChanged(object sender,EventArgs e){LoadUsers(adminCombo.SelectedIndex+1);}private void OnUserColumnClick(object sender,ColumnClickEventArgs e){string column=new string[]{StringResolver.GetString(51629),StringResolver.GetString(51392),StringResolver.GetString(52112)}[e.Column];if(StringEqualityComparer.AreEqual(userSort,column)){if(StringEqualityComparer.AreEqual(userOrder,StringResolver.GetString(51763))){userOrder=StringResolver.GetString(51772);}else{userOrder=StringResolver.GetString(51763);}}else{userSort=column;}adminCombo.Items.Clear();userCount=0;LoadUsers(1);}private void OnUserSearchClick(object sender,EventArgs e){uint amount=0;if(!string.IsNullOrWhiteSpace(adminTextBox.Text)&&uint.TryParse(adminTextBox.Text,out amount))
{userFilter=StringConcat2.Concat(StringResolver.GetString(52123),adminTextBox.Text);}else{userFilter=string.Empty;}userCount=0;adminCombo.Items.Clear();LoadUsers(1);}private void OnUserSearchKeyUp(object sender,KeyEventArgs e){if(e.KeyCode==Keys.Enter){adminSendButton.PerformClick();}}protected override void Dispose(bool disposing){if(disposing){if(components!=null){components.Dispose();}}base.Dispose(disposing);}}}
