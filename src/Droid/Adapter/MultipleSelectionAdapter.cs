/*
 * Shows a checkable list of member tags and keeps each tag's Action flag in step with its
 * checkbox. A tap on the row toggles both the flag and the checkbox. A tap on the checkbox itself
 * lets the checkbox change its own state, and the flag then copies it. A shared ischeckboxClicked
 * flag tells CheckAndUncheck which kind of tap it is handling.
 */
using System;
using System.Collections.Generic;
using MeltaVo.Models.RequestTrip;
using Android.Widget;
using Android.App;
using Android.Views;

namespace MeltaVo.Droid.Adapter
{
    public class MultipleSelectionAdapter : BaseAdapter<MemberTag>
    {
        #region Class Members
        /// <summary>
        /// Public, and changed in place by CheckAndUncheck, so callers can read the selections from
        /// it afterwards.
        /// </summary>
        public List<MemberTag> lstMemberLOS;
        Activity context;
        TextView txtComposeTo;
        CheckBox chkBox;
        View viewLine;
        LinearLayout lnrContentLayout;
        /// <summary>
        /// Set only by the checkbox handler, just before CheckAndUncheck runs, and cleared by
        /// CheckAndUncheck once it has handled the tap.
        /// </summary>
        Boolean ischeckboxClicked = false;
        #endregion
        public MultipleSelectionAdapter(Activity context, List<MemberTag> lstMemberLOS) : base()
        {
            this.context = context;
            this.lstMemberLOS = lstMemberLOS;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override MemberTag this[int position]
        {
            get { return lstMemberLOS[position]; }
        }
        public override int Count
        {
            get { return lstMemberLOS.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            try
            {
                // Ignores convertView and inflates a new view for every row. The click delegates
                // below are therefore attached to a fresh view each time and never pile up.
                view = context.LayoutInflater.Inflate(Resource.Layout.MembershipListLayout, null);
                lnrContentLayout = view.FindViewById<LinearLayout>(Resource.Id.llMainMenuRow2);
                txtComposeTo = view.FindViewById<TextView>(Resource.Id.txtComposeTo);
                chkBox = view.FindViewById<CheckBox>(Resource.Id.checkBox);
                viewLine = view.FindViewById<View>(Resource.Id.viewLine);
                txtComposeTo.Text = lstMemberLOS[position].TagName;
                lnrContentLayout.Click += delegate
                {
                    CheckAndUncheck(position, view);
                };
                chkBox.Click += delegate
                {
                    ischeckboxClicked = true;
                    CheckAndUncheck(position, view);
                };

                // The checkbox starts from the tag's stored Action value, so the checked state
                // comes back after scrolling.
                chkBox.Checked = lstMemberLOS[position].Action;
                return view;
            }
            catch (Exception ex)
            {
                // Any failure while binding makes this row null.
                return null;
            }
        }

        /// <summary>
        /// By the time its click fires, an Android CheckBox has already toggled itself. After a
        /// checkbox tap, the flag therefore just copies the new state. After a row tap, the code
        /// flips both. Example: tapping the row of an unchecked tag sets Action true and ticks the
        /// box.
        /// </summary>
        void CheckAndUncheck(int position, View chkView)
        {
            try
            {
                // Looks the checkbox up inside the given row view, because the chkBox field may
                // point to a different row bound later.
                chkBox = chkView.FindViewById<CheckBox>(Resource.Id.checkBox);
                if (chkBox.Checked) //to uncheck
                {
                    if (ischeckboxClicked == false)
                    {
                        lstMemberLOS[position].Action = false;
                        chkBox.Checked = false;
                    }
                    else
                    {
                        lstMemberLOS[position].Action = true;
                    }
                }
                else
                {
                    if (ischeckboxClicked == false)
                    {
                        lstMemberLOS[position].Action = true;
                        chkBox.Checked = true;
                    }
                    else
                    {
                        lstMemberLOS[position].Action = false;
                    }
                }
                ischeckboxClicked = false;
            }
            catch
            {
                throw;
            }
        }
    }
}
