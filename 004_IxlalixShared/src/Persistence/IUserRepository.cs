/*
 * User store: save, list and delete users, with lookups by a user id string or a Guid; DeleteUser
 * takes its id as a string.
 */
using System;
using System.Collections.Generic;
using Ixlalix.Shared.Model.User;

namespace Ixlalix.Shared.Persistence;
public interface IUserRepository
{
    void SaveUser(IxlalixUserBase user);
    List<IxlalixUserBase> GetUsers();
    void DeleteUser(string Id);
    IxlalixUserBase GetUserByUserId(string userId);
    IxlalixUserBase GetUserById(Guid id);
}
