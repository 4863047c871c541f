/*
 * Handles events raised by qqClient (keep-alive, friend requests, cluster invites and three kinds
 * of incoming message) by logging them through AppendLog and, where conditions allow, answering
 * through qqClient. Every handler follows the same path: it packs sender, args and the form into a
 * per-event state object. Off the UI thread it posts a ThreadStart with BeginInvoke and returns.
 * On the UI thread it runs its body inside a try block whose catch logs the exception instead of
 * letting it reach the event source. The three message handlers share one reply pipeline:
 * BuildReply, then ApplyFloodControl, then a send only when the reply is not blank.
 */
namespace Packets
{
	internal sealed partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// When the IsGreaterThan check of the server's time against User.EndTime holds, this
		/// notifies the admin through SendAdminQQMessage and closes the form.
		/// </summary>
		private void OnKeepAlive(object sender, ValdaRio.Framework.SDK.KeepAliveQQEventArgs e)
		{
			// A delegate already held by ThreadStartHolder takes priority; only when it holds none
			// is a delegate bound to this call's state created below.
			System.Threading.ThreadStart callback = ThreadStartHolder.ThreadStart;
			// The state object keeps sender, args and form together so the deferred ThreadStart
			// can reach all three after this method has returned.
			MainForm.KeepAliveState state = new MainForm.KeepAliveState();
			state.sender = sender;
			state.eventArgs = e;
			state.owner = this;
			// On a worker thread none of the body below runs in this call; the work is posted to
			// the form's thread and the method returns at once.
			if (base.InvokeRequired)
			{
				if (callback == null)
				{
					callback = new System.Threading.ThreadStart(state.RunOnUiThread);
				}
				// BeginInvoke queues the delegate without waiting, so the IAsyncResult goes unused
				// and nothing here blocks on the UI thread.
				System.IAsyncResult result = base.BeginInvoke(callback);
				return;
			}
			try
			{
				if (DateTimeComparer.IsGreaterThan(state.eventArgs.ServerTime, this.qqClient.User.EndTime))
				{
					// The argument array is sized from the pool, but none of its entries are
					// assigned here before it is passed along.
					this.qqClient.SendAdminQQMessage(StringResolver.GetString(49337), ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5414)));
					// Closing the form ends the session from inside its own event handler, so no
					// further code in this method runs after this point.
					base.Close();
				}
			}
			catch (System.Exception ex)
			{
				// Every catch block in this file uses this same format string. It fills one slot
				// with a per-handler label and two more with the exception's message and stack
				// trace.
				string format = StringResolver.GetString(49231);
				object[] args = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5418));
				args[ConstantPool.GetInt32(5422)] = StringResolver.GetString(49406);
				args[ConstantPool.GetInt32(5426)] = ex.Message;
				args[ConstantPool.GetInt32(5430)] = ex.StackTrace;
				// The exception is logged and swallowed, so the event source never sees a failure
				// from this handler.
				this.AppendLog(format, args);
			}
		}

		/// <summary>
		/// Logs the requester and their message, then accepts the request through AgreeFriendInvite
		/// with no condition on who asked.
		/// </summary>
		private void OnAddMeFriendNeedAuth(object sender, ValdaRio.Framework.SDK.AddMeFriendNeedAuthQQEventArgs e)
		{
			System.Threading.ThreadStart callback = ThreadStartHolder.ThreadStart;
			MainForm.AddMeFriendNeedAuthState state = new MainForm.AddMeFriendNeedAuthState();
			state.sender = sender;
			state.eventArgs = e;
			state.owner = this;
			if (base.InvokeRequired)
			{
				if (callback == null)
				{
					callback = new System.Threading.ThreadStart(state.RunOnUiThread);
				}
				System.IAsyncResult result = base.BeginInvoke(callback);
				return;
			}
			try
			{
				string format = StringResolver.GetString(49411);
				object[] args = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5434));
				args[ConstantPool.GetInt32(5438)] = state.eventArgs.QQ;
				args[ConstantPool.GetInt32(5442)] = state.eventArgs.Message;
				this.AppendLog(format, args);
				// The accept call's boolean result is kept in a local but not checked, so a
				// refused accept leaves no trace in the log.
				bool agreed = this.qqClient.AgreeFriendInvite(state.eventArgs.QQ, (byte)ConstantPool.GetInt32(5446), "");
			}
			catch (System.Exception ex)
			{
				string errorFormat = StringResolver.GetString(49231);
				object[] errorArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5450));
				errorArgs[ConstantPool.GetInt32(5454)] = StringResolver.GetString(49464);
				errorArgs[ConstantPool.GetInt32(5458)] = ex.Message;
				errorArgs[ConstantPool.GetInt32(5462)] = ex.StackTrace;
				this.AppendLog(errorFormat, errorArgs);
			}
		}

		/// <summary>
		/// After logging the new friend, this sends a greeting only when Config.AddFriendReply has
		/// non-whitespace text.
		/// </summary>
		private void OnAddMeFriend(object sender, ValdaRio.Framework.SDK.AddMeFriendQQEventArgs e)
		{
			System.Threading.ThreadStart callback = ThreadStartHolder.ThreadStart;
			MainForm.AddMeFriendState state = new MainForm.AddMeFriendState();
			state.sender = sender;
			state.eventArgs = e;
			state.owner = this;
			if (base.InvokeRequired)
			{
				if (callback == null)
				{
					callback = new System.Threading.ThreadStart(state.RunOnUiThread);
				}
				System.IAsyncResult result = base.BeginInvoke(callback);
				return;
			}
			try
			{
				string format = StringResolver.GetString(49479);
				object[] args = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5466));
				args[ConstantPool.GetInt32(5470)] = state.eventArgs.QQ;
				this.AppendLog(format, args);
				// If AddFriendReply is null, empty or only spaces, the handler stops after the log
				// line and leaves Cancel untouched.
				if (!string.IsNullOrWhiteSpace(this.qqClient.Config.AddFriendReply))
				{
					// If GetFriend yields null, reading NickName throws, and the catch block below
					// reports it instead of sending the greeting.
					ValdaRio.Framework.Entities.Friend friend = this.qqClient.GetFriend(state.eventArgs.QQ);
					// string.Replace substitutes every occurrence of the placeholder token. For
					// example, a template containing the token twice gets the nickname in both
					// places.
					string reply = this.qqClient.Config.AddFriendReply.Replace(StringResolver.GetString(49512), friend.NickName);
					string sendResult = this.qqClient.SendMessage(state.eventArgs.QQ, reply, null, ConstantPool.GetInt32(5474) != 0);
					string replyFormat = StringResolver.GetString(49521);
					object[] replyArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5478));
					replyArgs[ConstantPool.GetInt32(5482)] = state.eventArgs.QQ;
					replyArgs[ConstantPool.GetInt32(5486)] = reply;
					this.AppendLog(replyFormat, replyArgs);
					// Cancel is written only after a greeting has been sent, so skipped greetings
					// leave the event's default in place.
					state.eventArgs.Cancel = (ConstantPool.GetInt32(5490) != 0);
				}
			}
			catch (System.Exception ex)
			{
				string errorFormat = StringResolver.GetString(49231);
				object[] errorArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5494));
				errorArgs[ConstantPool.GetInt32(5498)] = StringResolver.GetString(49546);
				errorArgs[ConstantPool.GetInt32(5502)] = ex.Message;
				errorArgs[ConstantPool.GetInt32(5506)] = ex.StackTrace;
				this.AppendLog(errorFormat, errorArgs);
			}
		}

		/// <summary>
		/// This acts only when the invited member is the logged-in account and the inviting admin's
		/// number is in Config.AdminQQs. Any other invite is ignored without a log line.
		/// </summary>
		private void OnAddedToClusterInvite(object sender, ValdaRio.Framework.SDK.AddedToClusterInviteQQEventArgs e)
		{
			System.Threading.ThreadStart callback = ThreadStartHolder.ThreadStart;
			MainForm.AddedToClusterInviteState state = new MainForm.AddedToClusterInviteState();
			state.sender = sender;
			state.eventArgs = e;
			state.owner = this;
			if (base.InvokeRequired)
			{
				if (callback == null)
				{
					callback = new System.Threading.ThreadStart(state.RunOnUiThread);
				}
				System.IAsyncResult result = base.BeginInvoke(callback);
				return;
			}
			try
			{
				if (state.eventArgs.ClusterMember.QQ == this.qqClient.User.QQ)
				{
					if (this.qqClient.Config.AdminQQs.Contains(state.eventArgs.ClusterMemberAdmin.QQ))
					{
						// The cluster is identified by its ExternalId. The string result is not
						// inspected.
						string agreeResult = this.qqClient.AgreeAddedToClusterInvite(state.eventArgs.Cluster.ExternalId, ConstantPool.GetInt32(5510) != 0, "");
					}
				}
			}
			catch (System.Exception ex)
			{
				string errorFormat = StringResolver.GetString(49231);
				object[] errorArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5514));
				errorArgs[ConstantPool.GetInt32(5518)] = StringResolver.GetString(49557);
				errorArgs[ConstantPool.GetInt32(5522)] = ex.Message;
				errorArgs[ConstantPool.GetInt32(5526)] = ex.StackTrace;
				this.AppendLog(errorFormat, errorArgs);
			}
		}

		/// <summary>
		/// Each temporary message is logged first. Messages sent before this login are only logged
		/// again, while newer ones may be answered through SendTempMessage.
		/// </summary>
		private void OnReceiveTempIM(object sender, ValdaRio.Framework.SDK.ReceiveTempIMQQEventArgs e)
		{
			string reply;
			System.Threading.ThreadStart callback = ThreadStartHolder.ThreadStart;
			MainForm.ReceiveTempIMState state = new MainForm.ReceiveTempIMState();
			state.sender = sender;
			state.eventArgs = e;
			state.owner = this;
			if (base.InvokeRequired)
			{
				if (callback == null)
				{
					callback = new System.Threading.ThreadStart(state.RunOnUiThread);
				}
				System.IAsyncResult result = base.BeginInvoke(callback);
				return;
			}
			try
			{
				string format = StringResolver.GetString(49566);
				object[] args = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5530));
				args[ConstantPool.GetInt32(5534)] = state.eventArgs.QQ;
				// The external id is printed only when it exceeds a pooled threshold; otherwise a
				// fixed text takes its place in the log line.
				args[ConstantPool.GetInt32(5538)] = ((state.eventArgs.ExternalId > (uint)ConstantPool.GetInt32(5542))) ? state.eventArgs.ExternalId.ToString() : StringResolver.GetString(49613);
				args[ConstantPool.GetInt32(5546)] = state.eventArgs.Message;
				this.AppendLog(format, args);
				// This filters out messages held over from before the session. For example, a
				// message stamped two minutes before User.LoginTime takes this branch and gets no
				// reply.
				if (DateTimeLessThanHelper.LessThan(state.eventArgs.SendTime, this.qqClient.User.LoginTime))
				{
					string oldFormat = StringResolver.GetString(49618);
					object[] oldArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5550));
					oldArgs[ConstantPool.GetInt32(5554)] = state.eventArgs.QQ;
					oldArgs[ConstantPool.GetInt32(5558)] = state.eventArgs.Message;
					this.AppendLog(oldFormat, oldArgs);
				}
				else
				{
					// The message is trimmed before reply lookup. Here the first argument comes
					// from the constant pool, whereas the cluster handler passes the cluster's
					// ExternalId.
					reply = this.BuildReply((uint)ConstantPool.GetInt32(5562), state.eventArgs.QQ, state.eventArgs.Message.Trim());
					// ApplyFloodControl receives the reply by ref and may replace it, so the blank
					// check below must come after this call.
					this.ApplyFloodControl(state.eventArgs.QQ, ref reply);
					// A null, empty or whitespace reply means nothing is sent, nothing is logged
					// as a reply, and Cancel is not set.
					if (!string.IsNullOrWhiteSpace(reply))
					{
						// A temporary message needs both the external id and the recipient's
						// number, unlike the subject and cluster sends.
						string sendResult = this.qqClient.SendTempMessage(state.eventArgs.ExternalId, state.eventArgs.QQ, reply, FontStyleHolder.FontStyle);
						string replyFormat = StringResolver.GetString(49651);
						object[] replyArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5566));
						replyArgs[ConstantPool.GetInt32(5570)] = state.eventArgs.QQ;
						replyArgs[ConstantPool.GetInt32(5574)] = reply;
						this.AppendLog(replyFormat, replyArgs);
						state.eventArgs.Cancel = (ConstantPool.GetInt32(5578) != 0);
					}
				}
			}
			catch (System.Exception ex)
			{
				string errorFormat = StringResolver.GetString(49231);
				object[] errorArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5582));
				errorArgs[ConstantPool.GetInt32(5586)] = StringResolver.GetString(49688);
				errorArgs[ConstantPool.GetInt32(5590)] = ex.Message;
				errorArgs[ConstantPool.GetInt32(5594)] = ex.StackTrace;
				this.AppendLog(errorFormat, errorArgs);
			}
		}

		/// <summary>
		/// Follows the same log, stale-filter and reply pipeline as the temporary-message handler,
		/// but logs and replies by ClusterId.
		/// </summary>
		private void OnReceiveSubjectIM(object sender, ValdaRio.Framework.SDK.ReceiveSubjectIMQQEventArgs e)
		{
			string reply;
			System.Threading.ThreadStart callback = ThreadStartHolder.ThreadStart;
			MainForm.ReceiveSubjectIMState state = new MainForm.ReceiveSubjectIMState();
			state.sender = sender;
			state.eventArgs = e;
			state.owner = this;
			if (base.InvokeRequired)
			{
				if (callback == null)
				{
					callback = new System.Threading.ThreadStart(state.RunOnUiThread);
				}
				System.IAsyncResult result = base.BeginInvoke(callback);
				return;
			}
			try
			{
				string format = StringResolver.GetString(49701);
				object[] args = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5598));
				args[ConstantPool.GetInt32(5602)] = state.eventArgs.QQ;
				// ClusterId is both logged here and used as the send target, so the reply goes to
				// the whole subject rather than to the sender.
				args[ConstantPool.GetInt32(5606)] = state.eventArgs.ClusterId;
				args[ConstantPool.GetInt32(5610)] = state.eventArgs.Message;
				this.AppendLog(format, args);
				if (DateTimeLessThanHelper.LessThan(state.eventArgs.SendTime, this.qqClient.User.LoginTime))
				{
					string oldFormat = StringResolver.GetString(49750);
					object[] oldArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5614));
					oldArgs[ConstantPool.GetInt32(5618)] = state.eventArgs.ClusterId;
					oldArgs[ConstantPool.GetInt32(5622)] = state.eventArgs.Message;
					this.AppendLog(oldFormat, oldArgs);
				}
				else
				{
					// The message is trimmed before lookup, as in the temporary-message handler.
					reply = this.BuildReply((uint)ConstantPool.GetInt32(5626), state.eventArgs.QQ, state.eventArgs.Message.Trim());
					this.ApplyFloodControl(state.eventArgs.QQ, ref reply);
					if (!string.IsNullOrWhiteSpace(reply))
					{
						// The reply log reuses the temporary-message reply format, so both kinds
						// of reply look alike in the log.
						string sendResult = this.qqClient.SendSubjectMessage(state.eventArgs.ClusterId, reply, FontStyleHolder.FontStyle);
						string replyFormat = StringResolver.GetString(49651);
						object[] replyArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5630));
						replyArgs[ConstantPool.GetInt32(5634)] = state.eventArgs.QQ;
						replyArgs[ConstantPool.GetInt32(5638)] = reply;
						this.AppendLog(replyFormat, replyArgs);
						state.eventArgs.Cancel = (ConstantPool.GetInt32(5642) != 0);
					}
				}
			}
			catch (System.Exception ex)
			{
				string errorFormat = StringResolver.GetString(49231);
				object[] errorArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5646));
				// This label string is the same one the cluster handler's catch uses, so the two
				// failures share a label in the log.
				errorArgs[ConstantPool.GetInt32(5650)] = StringResolver.GetString(49785);
				errorArgs[ConstantPool.GetInt32(5654)] = ex.Message;
				errorArgs[ConstantPool.GetInt32(5658)] = ex.StackTrace;
				this.AppendLog(errorFormat, errorArgs);
			}
		}

		/// <summary>
		/// After logging, messages whose member is the logged-in account are not answered. Other
		/// members' messages go through the stale filter and then the shared reply pipeline.
		/// </summary>
		private void OnReceiveClusterIM(object sender, ValdaRio.Framework.SDK.ReceiveClusterIMQQEventArgs e)
		{
			string reply;
			System.Threading.ThreadStart callback = ThreadStartHolder.ThreadStart;
			MainForm.ReceiveClusterIMState state = new MainForm.ReceiveClusterIMState();
			state.sender = sender;
			state.eventArgs = e;
			state.owner = this;
			if (base.InvokeRequired)
			{
				if (callback == null)
				{
					callback = new System.Threading.ThreadStart(state.RunOnUiThread);
				}
				System.IAsyncResult result = base.BeginInvoke(callback);
				return;
			}
			try
			{
				string format = StringResolver.GetString(49796);
				object[] args = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5662));
				args[ConstantPool.GetInt32(5666)] = state.eventArgs.ClusterMember;
				args[ConstantPool.GetInt32(5670)] = state.eventArgs.Cluster;
				args[ConstantPool.GetInt32(5674)] = state.eventArgs.Message;
				this.AppendLog(format, args);
				// Comparing the member's number with User.QQ stops the account from building
				// replies to messages it sent itself.
				if (state.eventArgs.ClusterMember.QQ != this.qqClient.User.QQ)
				{
					// Messages stamped before User.LoginTime are logged with member, cluster and
					// text, and get no reply.
					if (DateTimeLessThanHelper.LessThan(state.eventArgs.SendTime, this.qqClient.User.LoginTime))
					{
						string oldFormat = StringResolver.GetString(49841);
						object[] oldArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5678));
						oldArgs[ConstantPool.GetInt32(5682)] = state.eventArgs.ClusterMember;
						oldArgs[ConstantPool.GetInt32(5686)] = state.eventArgs.Cluster;
						oldArgs[ConstantPool.GetInt32(5690)] = state.eventArgs.Message;
						this.AppendLog(oldFormat, oldArgs);
					}
					else
					{
						// Unlike the other two message handlers, this passes the message untrimmed
						// and passes the cluster's ExternalId as BuildReply's first argument.
						reply = this.BuildReply(state.eventArgs.Cluster.ExternalId, state.eventArgs.ClusterMember.QQ, state.eventArgs.Message);
						this.ApplyFloodControl(state.eventArgs.ClusterMember.QQ, ref reply);
						if (!string.IsNullOrWhiteSpace(reply))
						{
							// The font is passed as an explicit null. The two trailing flags come
							// from pooled constants compared with zero.
							string sendResult = this.qqClient.SendClusterMessage(state.eventArgs.Cluster, state.eventArgs.ClusterMember, reply, (ValdaRio.Framework.Entities.FontStyle)null, ConstantPool.GetInt32(5694) != 0, ConstantPool.GetInt32(5698) != 0);
							string replyFormat = StringResolver.GetString(49884);
							object[] replyArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5702));
							replyArgs[ConstantPool.GetInt32(5706)] = state.eventArgs.Cluster;
							replyArgs[ConstantPool.GetInt32(5710)] = state.eventArgs.ClusterMember;
							replyArgs[ConstantPool.GetInt32(5714)] = reply;
							this.AppendLog(replyFormat, replyArgs);
							// Cancel is set only on the path that actually sent a reply, as in the
							// other message handlers.
							state.eventArgs.Cancel = (ConstantPool.GetInt32(5718) != 0);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				string errorFormat = StringResolver.GetString(49231);
				object[] errorArgs = ObjectArrayCreator.CreateArray(ConstantPool.GetInt32(5722));
				errorArgs[ConstantPool.GetInt32(5726)] = StringResolver.GetString(49785);
				errorArgs[ConstantPool.GetInt32(5730)] = ex.Message;
				errorArgs[ConstantPool.GetInt32(5734)] = ex.StackTrace;
				this.AppendLog(errorFormat, errorArgs);
			}
		}
	}
}
